/*
 * Reads the analog input channels of an IO20 module into a list of meters. The constructor takes
 * the channel count, the availability length and the address step between channels from XML
 * attributes, and the channel count also sets MaxMeters. A read takes one block per channel at
 * StartAddress plus the index times the step, and decodes a unit word and a two-word value from
 * it. There is no per-channel availability filter in this read. It stops at the first failed block
 * and returns a read error.
 */
using log4net;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueIO20AnalogicInputMeters : DirisValueAnalogIOMetersB30
    {
        public const string XML_ATTR_OCCURENCE = "Occurences";
        public const string XML_ATTR_ANALOG_AVAIL_ADDR_LEN = "LenOfAvailability";
        public const string XML_ATTR_ANALOG_VALUE_OFFSET = "ValueOffset";

        protected ushort m_LenOfAvailability;
        protected ushort m_Occurences;
        /// <summary>
        /// This is the address step between channel blocks. It stays 0 when the attribute is
        /// missing or invalid, and then every channel reads the same address.
        /// </summary>
        protected ushort m_ValueOffset;

        const ushort ANALOG_INPUT_UNIT_OFFSET = 0;
        private ILog m_log = LogManager.GetLogger(typeof(DirisValueIO20AnalogicInputMeters));

        public int Occurences
        {
            get
            {
                return m_Occurences;
            }
        }

        public DirisValueIO20AnalogicInputMeters(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Replaces the base constructor's service object, so ReadServiceForced can cast to
            // CAnalogicMeters.
            this.m_serviceValue = new CAnalogicMeters();

            if (xml_node_param != null)
            {
                XAttribute attribut;

                attribut = xml_node_param.Attribute(XML_ATTR_ANALOG_AVAIL_ADDR_LEN);
                if (attribut != null)
                {
                    ushort.TryParse(attribut.Value, out m_LenOfAvailability);
                }

                attribut = xml_node_param.Attribute(DirisValueIO20AnalogicInputMeters.XML_ATTR_OCCURENCE);
                if (attribut != null)
                {
                    ushort.TryParse(attribut.Value, out m_Occurences);
                }

                attribut = xml_node_param.Attribute(XML_ATTR_ANALOG_VALUE_OFFSET);
                if (attribut != null)
                {
                    ushort.TryParse(attribut.Value, out m_ValueOffset);
                }

                (this.m_serviceValue as CAnalogicMeters).MaxMeters = m_Occurences;
            }
            else
            {

            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus m_protocol = this.Protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mServiceModbusCfg = this.Cfg as ServiceModBusCfg;
            CAnalogicMeters mServicevalueCast = this.m_serviceValue as CAnalogicMeters;

            #region
            if ((mServiceModbusCfg != null) && (mServicevalueCast != null))
            {
                // A new list on each read. When a read stops early, the meters already added stay
                // in it.
                mServicevalueCast.Meters = new List<IAnalogicMeter>();
                mServicevalueCast.LastUpdateDate = System.DateTime.Now;


                for (int i = 0; i < m_Occurences; i++)
                {
                    // The step comes from ValueOffset, not from Len. With StartAddress 200,
                    // ValueOffset 10 and i = 2 the block starts at 220.
                    ushort addr = (ushort)(mServiceModbusCfg.StartAddress + (i * m_ValueOffset));
                    ushort[] regs = m_protocol.ReadOperation(addr, mServiceModbusCfg.Len);

                    if ((regs != null) && (regs.Length == mServiceModbusCfg.Len))
                    {
                        // Word 0 holds the unit code, and words 1 and 2 hold the value. An integer
                        // reading equal to int.MaxValue is reported as 0.
                        TwoWordsModBusValue value = new TwoWordsModBusValue(regs[1], regs[2]);

                        (this.m_serviceValue as CAnalogicMeters).Meters.Add(
                            new CAnalogicMeter()
                            {
                                AbsoluteValue = (value.IntValue == int.MaxValue)? 0 : value.DoubleValue,
                                Enable = true,
                                LastUpdateDate = mServicevalueCast.LastUpdateDate,
                                Unit = GetAnalogicUnit(regs[0])
                            }
                        );
                    }
                    else
                    {
                        res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.MODBUS_READ_ERROR, string.Format("Unable to read the data"));
                        // Stops scanning, so later channels are not read. The error result
                        // survives because of the null-coalescing below.
                        break;
                    }
                }

                // OK is returned only when no block read failed.
                res = res ?? new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            }
            #endregion
            else
            {
                res = new CmdResult(s_dev_name, this.Cfg.ServiceName, CmdResult.MODBUS_READ_ERROR, string.Format("Unable to read the data"));
            }

            return res;
        }

        /// <summary>
        /// Points the availability check at the input availability address, using the length parsed
        /// from XML.
        /// </summary>
        public override void AssignAvaliblityStartAddressLength()
        {
            this.AvailablityAddress = m_AnalogInputAvailabilityAddress;
            this.AvailablityLength = m_LenOfAvailability;
        }
    }
}
