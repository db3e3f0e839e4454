/*
 * G50 tariff rules on top of the B30 multitariff configuration: four tariff sources, no tariff
 * names, and eight tariff start times stored in minutes in registers 2 to 9.
 */
using System;
using Rennetix.Services;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueMultiTariffConfigurationG50 : DirisValueMultiTariffConfigurationB30
    {
        public DirisValueMultiTariffConfigurationG50(XElement xml_node_param) : base(xml_node_param)
        { }
        /// <summary>
        /// The string id of each source is the SourceType prefix followed by the enum member's
        /// name.
        /// </summary>
        protected override IList<EnumValue> AssignAvailableTariffSources()
        {
            IList<EnumValue> availableTariffSources = new List<EnumValue>();
            availableTariffSources.Add(new EnumValue { Value = (ushort)TariffSource.InternalClock, EnumStringId = (SourceType + TariffSource.InternalClock.ToString()) });
            availableTariffSources.Add(new EnumValue { Value = (ushort)TariffSource.Signal1, EnumStringId = (SourceType + TariffSource.Signal1.ToString()) });
            availableTariffSources.Add(new EnumValue { Value = (ushort)TariffSource.Signal2, EnumStringId = (SourceType + TariffSource.Signal2.ToString()) });
            availableTariffSources.Add(new EnumValue { Value = (ushort)TariffSource.Signal3, EnumStringId = (SourceType + TariffSource.Signal3.ToString()) });
            return availableTariffSources;
        }
        /// <summary>
        /// G50 tariffs have no names.
        /// </summary>
        protected override bool GetIsNameSupported()
        {
            return false;
        }

        /// <summary>
        /// Tariff i is read from regs[i + 1], so the array needs at least 10 entries. 0xFFFF means
        /// unset and becomes 0 minutes. For example, regs[3] = 480 gives tariff 2 a start time of
        /// 08:00.
        /// </summary>
        protected override IList<CCfgTariffTimeSlot> GetTariffTimeSlots(ushort[] regs)
        {
            List<CCfgTariffTimeSlot> cfgTimeSlots = new List<CCfgTariffTimeSlot>();
            for (int i = 1; i <= 8; i++)
            {
                CCfgTariffTimeSlot timeSlot = new CCfgTariffTimeSlot();
                timeSlot.TariffNumber = i;
                timeSlot.StartTime = regs[i + 1] != 0xFFFF ? TimeSpan.FromMinutes(regs[i + 1]) : TimeSpan.FromMinutes(0);
                cfgTimeSlots.Add(timeSlot);
            }
            return cfgTimeSlots;
        }

        /// <summary>
        /// Each slot's tariff number selects writeValuesRegs[number + 1], and its start time is
        /// stored as whole minutes. For example, 08:30 is written as 510.
        /// </summary>
        protected override void SetTariffTimeSlots(IList<CCfgTariffTimeSlot> timeSlots, ref ushort[] writeValuesRegs)
        {
            foreach (CCfgTariffTimeSlot timeSlot in timeSlots)
            {
                int index = timeSlot.TariffNumber;
                writeValuesRegs[index + 1] = (ushort)timeSlot.StartTime.TotalMinutes;
            }
        }
    }
}
