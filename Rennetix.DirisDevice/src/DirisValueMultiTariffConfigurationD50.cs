using System;
using System.Collections.Generic;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Represents the DirisValueMultiTariffConfiguration for D50 devices . 
    /// </summary>
    public class DirisValueMultiTariffConfigurationD50 : DirisValueMultiTariffConfigurationB30
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueMultiTariffConfigurationD50"/> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValueMultiTariffConfigurationD50(XElement xml_node_param) : base(xml_node_param)
        {

        }

        #endregion

        #region Override Methods 

        /// <summary>
        /// Assigns the available tariff sources.
        /// </summary>
        /// <returns></returns>
        protected override System.Collections.Generic.IList<EnumValue> AssignAvailableTariffSources()
        {
            // Value 2 is left out of the list, so the offered values are 0, 1 and 3.
            System.Collections.Generic.IList<EnumValue> lst = new System.Collections.Generic.List<EnumValue>();
            lst.Add(new EnumValue()
            {
                Value = 0,
                EnumStringId = SourceType + TariffSource._Auto.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 1,
                EnumStringId = SourceType + TariffSource.TariffInput.ToString()
            });
            lst.Add(new EnumValue()
            {
                Value = 3,
                EnumStringId = SourceType + TariffSource.Clock.ToString()
            });

            return lst;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is name supported.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is name supported; otherwise, <c>false</c>.
        /// </value>
        protected override bool GetIsNameSupported()
        {
            // D50 tariffs carry no names.
            return false;
        }

        /// <summary>
        /// Gets the tariff time slots.
        /// </summary>
        /// <param name="regs">The regs.</param>
        /// <returns></returns>
        protected override IList<CCfgTariffTimeSlot> GetTariffTimeSlots(ushort[] regs)
        {

            List<CCfgTariffTimeSlot> tariffTimeSlotList = new List<CCfgTariffTimeSlot>();

            // Tariffs are numbered 1 to 8, and tariff i reads register i + 1, so regs must hold at
            // least 10 entries.
            for (int i = 1; i <= 8; ++i)
            {               
                CCfgTariffTimeSlot tariffTimeSlot = new CCfgTariffTimeSlot();
                tariffTimeSlot.TariffNumber = i;
                // A register value of 0xffff is shown as a start of 0 minutes. For example,
                // register value 90 gives a start of 01:30.
                tariffTimeSlot.StartTime = (regs[i + 1] != 0xffff) ? TimeSpan.FromMinutes(regs[i + 1]) : TimeSpan.FromMinutes(0);
                tariffTimeSlotList.Add(tariffTimeSlot);
            }
            return tariffTimeSlotList;
        }

        /// <summary>
        /// Sets the tariff time slots.
        /// </summary>
        /// <param name="timeSlots">The time slots.</param>
        /// <param name="writeValuesRegs">The registers to write.</param>
        protected override void SetTariffTimeSlots(IList<CCfgTariffTimeSlot> timeSlots, ref ushort[] writeValuesRegs)
        {
            // Writes to index TariffNumber + 1, mirroring the read. A TariffNumber outside 1 to 8
            // may go past the array or into other registers.
            foreach (CCfgTariffTimeSlot ts in timeSlots)
	        {
                int offset = ts.TariffNumber;
                // The minutes are truncated and cast to ushort, so 01:30 is written as 90. Seconds
                // are dropped.
                writeValuesRegs[offset + 1] = (ushort)ts.StartTime.TotalMinutes;
	        }
        }

        #endregion
    }
}
