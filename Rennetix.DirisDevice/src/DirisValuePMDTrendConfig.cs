/*
 * Decodes a device's trend configuration table from Modbus registers into a list of
 * service-id/occurrence-item pairs. The XML constructor reads the spacing between records and the
 * record count. UpdateServiceValue reads from ProtoValue's registers, and ReadServiceForced reads
 * Cfg's register range directly. Both walk the same layout: record i starts at register Offset*i,
 * its first two registers form an id that is resolved to a service name, and its third register
 * holds the occurrence item.
 */
using System;
using Rennetix.Device;
using Rennetix.Protocol;
using System.Xml.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Collections.Generic;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for handling the trend config .
    /// </summary>
    public class DirisValuePMDTrendConfig : DeviceValue
    {
        /// <summary>
        /// Number of registers between the starts of consecutive records. It stays 0 when the XML
        /// attribute is absent, and TryParse also writes 0 on unparsable text. With 0, every record
        /// is read from register 0.
        /// </summary>
        private ushort m_Offset = 0;
        /// <summary>
        /// Number of records decoded. It stays 0 when the attribute is missing or unparsable, and
        /// then the resulting list is empty.
        /// </summary>
        private ushort m_OccurenceCount = 0;
        #region INTERNAL CONTRUCTOR
        /// <summary>
        /// Constructor for Construction the object.
        /// </summary>
        public DirisValuePMDTrendConfig() : base()
        {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CTrendsConfig();
        }
        private string XML_OFFSET_STR = "Offset";
        private string XML_Occurence_COUNT_STR = "OccurenceCount";
        /// <summary>
        /// Constructor for Construction the object.
        /// </summary>
        /// <param name="xml_node_param">XML Node</param>
        public DirisValuePMDTrendConfig(XElement xml_node_param) : base()
        {
            if (xml_node_param != null)
            {
                // Each attribute is optional; a missing one keeps the field's initial value of 0.
                XAttribute attr = xml_node_param.Attribute(XML_OFFSET_STR);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_Offset))
                    {
                    }
                }
                else
                {
                }
                attr = xml_node_param.Attribute(XML_Occurence_COUNT_STR);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_OccurenceCount))
                    {
                    }
                }
                else
                {
                }
            }
            else
            { }
            this.m_serviceValue = new CTrendsConfig();
        }
        #endregion
        /// <summary>
        /// Update the service value
        /// </summary>
        /// <param name="cacheParam">Cache Params</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // Index of the occurrence-item register within a record, just after the two id
            // registers.
            ushort position = 2;
            ((CTrendsConfig)m_serviceValue).TrendsConfig = new List<ITrendConfig>();
            for (int i = 0; i < m_OccurenceCount; i++)
            {
                // Worked example: with Offset 4 and OccurenceCount 3, the records start at
                // registers 0, 4 and 8. The ids come from registers 0-1, 4-5 and 8-9, and the
                // items from 2, 6 and 10.
                int offset = m_Offset * i;
                ModBusValue modValue = (ModBusValue)ProtoValue;
                int id_hex = new TwoWordsModBusValue(modValue.ValueAsRegisters[offset], modValue.ValueAsRegisters[offset + 1]).IntValue;
                string id = ServiceIdDictionary.GetInstance().GetNameFromId(id_hex);
                // An id the dictionary does not know becomes an empty service id rather than null.
                id = (id != null) ? id : string.Empty;

                // The cast keeps only the low 8 bits of the register, so 0x0105 becomes 5.
                byte occurenceItem = (byte)modValue.ValueAsRegisters[offset + position];

                ((CTrendsConfig)m_serviceValue).TrendsConfig.Add((new CTrendConfig() { ServiceId = id, OccurenceItem = occurenceItem }));
            }
        }
        /// <summary>
        /// Read the value from the protocol without combining with local cache
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="param">pointer to the object</param>
        /// <returns>command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult res = null;
            ushort position = 2;
            ((CTrendsConfig)m_serviceValue).TrendsConfig = new List<ITrendConfig>();
            ProtocolModBus.ProtocolModBus protocol = (ProtocolModBus.ProtocolModBus)Protocol;
            // The list was reset before this read, so a failed read leaves TrendsConfig empty
            // rather than holding earlier records.
            ushort[] buf = protocol.ReadOperation(((ServiceModBusCfg)Cfg).StartAddress, ((ServiceModBusCfg)Cfg).Len);
            // A missing or short reply is rejected. The highest index used below,
            // Offset*(OccurenceCount-1)+2, must also lie within the Len registers read.
            if (buf != null && buf.Length == ((ServiceModBusCfg)Cfg).Len)
            {
                for (int i = 0; i < m_OccurenceCount; i++)
                {
                    int offset = m_Offset * i;
                    int id_hex = new TwoWordsModBusValue(buf[offset], buf[offset + 1]).IntValue;
                    string id = ServiceIdDictionary.GetInstance().GetNameFromId(id_hex);
                    id = (id != null) ? id : string.Empty;

                    byte occurenceItem = (byte)buf[offset + position];

                    ((CTrendsConfig)m_serviceValue).TrendsConfig.Add((new CTrendConfig() { ServiceId = id, OccurenceItem = occurenceItem }));
                }
                // A successful read with OccurenceCount 0 still produces an empty list, and it is
                // reported with the same -1 configuration error as a failed read.
                if (((CTrendsConfig)m_serviceValue).TrendsConfig != null && ((CTrendsConfig)m_serviceValue).TrendsConfig.Count > 0)
                    res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                else
                    res = new Protocol.CmdResult(s_dev_name, ((ServiceModBusCfg)Cfg).ServiceName, -1, string.Format("Device is not in good configuration, respective Trends Config not present"));
            }
            else
            {
                res = new Protocol.CmdResult(s_dev_name, ((ServiceModBusCfg)Cfg).ServiceName, -1, string.Format("Device is not in good configuration, respective Trends Config not present"));
            }
            return res;
        }
    }
}
