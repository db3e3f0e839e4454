/*
 * Decodes a register block into impulse meters whose counts span four registers, each count
 * multiplied by the weight of its block.
 */
using System;
using System.Linq;
using System.Xml.Linq;

using Rennetix.ProtocolModBus;

using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueECIPartialMeters : DirisValueECIMeters
    {
        public DirisValueECIPartialMeters(XElement xml_node_param): base(xml_node_param)
        {
            // instance of protocol value object
            m_protoValue = new ModBusValue();

            // instance of service value object and init to 0
            m_serviceValue = new CImpulseMeters();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue protoValue = m_protoValue as ModBusValue;

            if ((protoValue.ValueAsRegisters != null) && (protoValue.ValueAsRegisters.Count() > 0))
            {
                CImpulseMeter impulsecMeter;

                (m_serviceValue as CImpulseMeters).Meters.Clear();

                // Uses the same 14-register blocks after two leading registers as the custom
                // meters. Registers i + 4 to i + 7 and i + 12 to i + 13 are not read here.
                for (int i = 2; i < protoValue.ValueAsRegisters.Count(); i += 14)
                {
                    impulsecMeter = new CImpulseMeter();
                    // A block counts as enabled only when its first register is exactly 1. Any
                    // other value, including one with further bits set, disables it.
                    impulsecMeter.Enable = (protoValue.ValueAsRegisters[i] == 1); // bit 15 = SwitchOn/Off
                    impulsecMeter.Unit = ((InputExtendedUnit)protoValue.ValueAsRegisters[i + 1]).ToString();

                    //Unweighting Entry Pulse
                    UInt16 H1 = Convert.ToUInt16(protoValue.ValueAsRegisters[i + 8]);
                    UInt16 H2 = Convert.ToUInt16(protoValue.ValueAsRegisters[i + 9]);
                    UInt16 L1 = Convert.ToUInt16(protoValue.ValueAsRegisters[i + 10]);
                    UInt16 L2 = Convert.ToUInt16(protoValue.ValueAsRegisters[i + 11]);

                    var workValue = DirisValueECIMeters.GetWeightOfInput(new TwoWordsModBusValue(protoValue.ValueAsRegisters[i + 2], protoValue.ValueAsRegisters[i + 3]).DoubleValue);
                    // The four words are joined with H1 as the highest. For example, H1 = 0, H2 =
                    // 0, L1 = 1 and L2 = 2 give 65538, and a weight reading of 10 leaves 65538.0.
                    impulsecMeter.MeterValue = (((UInt64)H1 << 48) + ((UInt64)H2 << 32) + ((UInt64)L1 << 16) + ((UInt64)L2)) * workValue;

                    (m_serviceValue as CImpulseMeters).Meters.Add(impulsecMeter);
                }
            }
        }
    }
}
