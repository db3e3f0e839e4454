using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reads one pair of energy counters per line from a single register block and exposes them as
    /// a list of active energy meters.
    /// </summary>
    public class DirisValueActiveEnergyMetersE63 : DeviceValue
    {
        #region XML attributes names

        public const string XML_ATTR_NO_OF_LINES = "NoOfLines";

        #endregion XML attributes names

        #region PRIVATE PART

        /// <summary>
        /// Stays 0 when the NoOfLines attribute is missing or not a valid UInt16, and then
        /// UpdateServiceValue produces an empty meter list.
        /// </summary>
        private UInt16 noOfLines;

        #endregion PRIVATE PART

        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueActiveEnergyMetersE63"/> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValueActiveEnergyMetersE63(XElement xml_node_param)
        {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CActiveEnergyMeters();

            if (xml_node_param != null)
            {
                XAttribute attributeToRead = xml_node_param.Attribute(XML_ATTR_NO_OF_LINES);
                if (attributeToRead != null)
                {
                    if (!UInt16.TryParse(attributeToRead.Value, out noOfLines))
                    {

                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cache param.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Constant Definition
            ModBusValue proto_value = m_protoValue as ModBusValue;

            // Reseting the measure list
            (this.m_serviceValue as CActiveEnergyMeters).ActiveEnergyMeters = new List<IActiveEnergyMeter>();

            int j = 0;

            // The register block must hold at least noOfLines * 4 registers, or the indexing below
            // goes out of range.
            for (int i = 0; i < noOfLines; i++)
            {
                var activeEnergyMeter = new CActiveEnergyMeter();

                // Get value of type "meterValue"
                activeEnergyMeter.TotalActiveEnergy.Wh = (ulong)new TwoWordsModBusValue(proto_value.ValueAsRegisters[j], proto_value.ValueAsRegisters[j + 1]).UIntValue * 1000;

                // Get value of type "periodicValue"
                activeEnergyMeter.ActiveEnergy.Wh = (ulong)new TwoWordsModBusValue(proto_value.ValueAsRegisters[j + 2], proto_value.ValueAsRegisters[j + 3]).UIntValue * 1000;

                (this.m_serviceValue as CActiveEnergyMeters).ActiveEnergyMeters.Add(activeEnergyMeter);

                // Each line takes four registers: a total counter pair, then a periodic counter
                // pair. For example, line 2 reads registers 8 to 11.
                j += 4; // For Group 2: Value of type "meterPeriodValue", Value of type "periodicMeterValue"
            }
        }

        #endregion DeviceValue Overrides
        #endregion PUBLIC PART
    }
}
