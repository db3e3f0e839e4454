/*
 * Decodes a register block into impulse meters, each built from an enable flag, a unit code, a
 * weight and a two-word count. Resets are written through the DirisValueECIMeters base class.
 */
using System.Linq;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public class DirisValueECICustomMeters : DirisValueECIMeters
    {
        public DirisValueECICustomMeters(XElement xml_node_param)
            : base(xml_node_param)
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
                // Registers are taken in blocks of 14 after two leading registers. Each block must
                // be complete, since offsets up to i + 13 are read.
                for (int i = 2; i < protoValue.ValueAsRegisters.Count(); i += 14)
                {
                    impulsecMeter = new CImpulseMeter();
                    impulsecMeter.Enable = (protoValue.ValueAsRegisters[i] == 1); // bit 15 = SwitchOn/Off
                    // A unit code that is not defined in the enum yields its number as text.
                    impulsecMeter.Unit = ((InputExtendedUnit)protoValue.ValueAsRegisters[i + 1]).ToString();
                    var workValue = DirisValueECIMeters.GetWeightOfInput(new TwoWordsModBusValue(protoValue.ValueAsRegisters[i + 2], protoValue.ValueAsRegisters[i + 3]).DoubleValue);
                    // The count is multiplied by the weight: a weight reading of 25 gives 2.5, so
                    // a count of 40 becomes 100.
                    impulsecMeter.MeterValue = new TwoWordsModBusValue(protoValue.ValueAsRegisters[i + 12], protoValue.ValueAsRegisters[i + 13]).DoubleValue * workValue;

                    (m_serviceValue as CImpulseMeters).Meters.Add(impulsecMeter);
                }
            }
        }
    }
}
