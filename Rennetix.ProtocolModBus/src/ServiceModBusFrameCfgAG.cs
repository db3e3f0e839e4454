/*
 * Builds a ModBus frame configuration from XML and adds a register length read from an attribute.
 * Everything else is configured by the base constructor from the same element.
 */
using System;
using Rennetix.Protocol;
using System.Runtime.Serialization;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.ProtocolModBus
{
    [DataContract(Name = "ServiceModBusFrameCfgAG")]
    public class ServiceModBusFrameCfgAG : ServiceModBusFrameCfg
    {
        private ushort _len;

        public ServiceModBusFrameCfgAG(XElement elt_cfg)
            : base(elt_cfg)
        {
            XAttribute attr_ = elt_cfg.Attribute(XML_ATTR_LEN);
            _len = 0;
            if ( attr_ != null)
            {
                // TryParse writes 0 to _len when it fails. So a missing attribute, non-numeric
                // text or an out-of-range value such as "70000" all leave Len at 0.
                if (!ushort.TryParse(attr_.Value, out _len))
                {

                }
            }
        }


        public override ushort Len
        {
            get
            {
                return _len;
            }
            set
            {
                _len = value;
            }
        }
        
    }
}
