/*
 * Decodes the total counters of pulse inputs from one register block into a flat CImpulseMeters
 * list. The block is walked in 14-register records starting at index 2. Each record gives an
 * enable flag, a unit code, a weight and a four-register count, and the weighted count becomes the
 * meter value. All meters are read together, so only UpdateServiceValue is overridden.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueECITotalMeters : DirisValueECIMeters
    {
        #region constructors
        public DirisValueECITotalMeters(XElement xml_node_param) : base(xml_node_param)
        {
            // Replaces whatever the base constructor assigned, so the raw data is a single
            // register block and the service value a flat meter list.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CImpulseMeters();
        }
        #endregion constructors

        // service values are getted once for all meters at the same time
        // no needs of ____ServiceForced implementation from base class
        #region methods

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CImpulseMeter meter;
            ushort lsbWordSignificantOfDWord;
            ushort subLSBWordSignificantOfDWord;
            ushort subMSBWordSignificantOfDWord;
            ushort msbWordSignificantOfDWord;
            double weightValue;
            ModBusValue modBusvalue = m_protoValue as ModBusValue;

            // A null or empty block leaves the previous meter list unchanged.
            if (modBusvalue.ValueAsRegisters != null && modBusvalue.ValueAsRegisters.Count() > 0)
            {
                // efface les éléments du capteur puis mise à jour plus simple
                (m_serviceValue as CImpulseMeters).Meters.Clear();
                // gestion des totaux ECIA dans cas périodique
                for (int iLen = 2; iLen < modBusvalue.ValueAsRegisters.Count(); iLen += 14)
                {
                    meter = new CImpulseMeter();
                    // Record starts fall at 2, 16, 30 and so on; only an exact 1 at the record
                    // start enables the meter.
                    meter.Enable = modBusvalue.ValueAsRegisters[iLen] == 1 ? true : false;
                    // The unit is the enum member name for the code; a code with no member becomes
                    // its number as text.
                    meter.Unit = ((InputExtendedUnit)modBusvalue.ValueAsRegisters[iLen + 1]).ToString();
                    // Set to 1 because the weight is already multiplied into MeterValue below.
                    meter.Weight = 1;
                    weightValue = GetWeightOfInput(new TwoWordsModBusValue(modBusvalue.ValueAsRegisters[iLen+2], modBusvalue.ValueAsRegisters[iLen + 3]).DoubleValue);
                    lsbWordSignificantOfDWord = Convert.ToUInt16(modBusvalue.ValueAsRegisters[iLen + 4]);
                    subLSBWordSignificantOfDWord = Convert.ToUInt16(modBusvalue.ValueAsRegisters[iLen + 5]);
                    subMSBWordSignificantOfDWord = Convert.ToUInt16(modBusvalue.ValueAsRegisters[iLen + 6]);
                    msbWordSignificantOfDWord = Convert.ToUInt16(modBusvalue.ValueAsRegisters[iLen + 7]);
                    // The first count register is the most significant, so registers 0, 0, 1, 5
                    // give 1 × 65536 + 5 = 65541 before the weight.
                    meter.MeterValue = ((((ulong)lsbWordSignificantOfDWord) << 48) + (((ulong)subLSBWordSignificantOfDWord) << 32) + (((ulong)subMSBWordSignificantOfDWord) << 16) + msbWordSignificantOfDWord) * weightValue;
                    (m_serviceValue as CImpulseMeters).Meters.Add(meter);
                }
            }
            else
            {
            }
        }
        #endregion methods
    }
}
