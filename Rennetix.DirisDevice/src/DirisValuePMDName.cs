/*
 * Reads the device name from a block of Modbus registers into a string service value.
 */
using log4net;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary> Value that retrieve the name of the device
    /// </summary>
    public class DirisValuePMDName : DirisValuePMDMetrology
    {
        #region Fields
        private ILog _log = LogManager.GetLogger(typeof(DirisValuePMDName));
        #endregion

        #region Ctor
        /// <summary>
        /// Both constructors pair a ModBusValue with a string value. The XML constructor runs the
        /// base constructor first.
        /// </summary>
        public DirisValuePMDName()
        {
            m_protoValue = new ModBusValue();
            SetServiceValue(new CString());
            
        }

        public DirisValuePMDName(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValue();
            SetServiceValue(new CString());

        }
        #endregion

        #region Device Value
        
        /// <summary>
        /// Decodes the registers with GetStringFromWordsReverseValue into the string value that
        /// GetOrCreateServiceValue returns for the given cache parameter. When no registers were
        /// received, it only logs a warning and leaves the previous name in place.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            if (m_protoValue != null && (m_protoValue as ModBusValue).ValueAsRegisters != null)
            {
                (GetOrCreateServiceValue(cacheParam, typeof(CString)) as CString).TypedValue = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue((m_protoValue as ModBusValue).ValueAsRegisters);
                
            }
            else
                _log.WarnFormat("Empty response! Impossible to get Name");
        }
        #endregion
    }

}
//////////////////////EOF///////////////////////////////
