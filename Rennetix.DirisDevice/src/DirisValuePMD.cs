/*
 * Base class for values whose registers repeat once per load. The constructor reads the
 * OccurencesOffset attribute from the service XML. GetStartAddress turns a one-based load number
 * into the register offset of that load's copy.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValuePMD : DeviceValueWithParam
    {
        #region XML Constant
        protected const String XML_ATTR_OCCURENCES_OFFSET = "OccurencesOffset";
        /// <summary>
        /// Stays 0 when the attribute is missing or unparsable, and then every load maps to offset
        /// 0.
        /// </summary>
        protected UInt16 m_OccurencesOffset;

        #endregion
        private log4net.ILog _log = log4net.LogManager.GetLogger(typeof(DirisValuePMD));
        #region Constructors

        public DirisValuePMD()
            : base()
        {
        }

        public DirisValuePMD(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr_res = xml_node_param.Attribute(XML_ATTR_OCCURENCES_OFFSET);
                if (attr_res != null)
                {
                    // On a failed parse, TryParse sets the field to 0.
                    if (!UInt16.TryParse(attr_res.Value, out m_OccurencesOffset))
                    {
                        _log.WarnFormat("impossible to parse _attr_res.Value");
                    }
                }
                else
                {
                    _log.WarnFormat("attr_res is null!");
                }
            }
            else
            {
                _log.WarnFormat("xml_node_param is null!");
            }
        }
        #endregion

        #region Abstract methods
        protected UInt16 GetStartAddress(CLoadNumberParam load)
        {
            ushort tmp_address = 0;
            if (load != null)
            {
                // With LoadNumber 3 and an offset of 0x100, the index is 2 and the result is
                // 0x200. A load number of 0 or less uses index 0.
                ushort load_number_idx = (ushort)(load.LoadNumber > 0 ? load.LoadNumber - 1: 0);
                tmp_address = (ushort)(load_number_idx * m_OccurencesOffset);
            }
            else
            {
                _log.WarnFormat("GetStartAddress:  load is null!");
            }
            return tmp_address;
        }

        /// <summary>
        /// Returns 0 unless overridden; DirisValuePMDMetrology reads the real value from the
        /// device.
        /// </summary>
        protected virtual UInt16 GetMaxLoadNumber()
        {
            return 0;
        }
        #endregion
    }
}
