using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Rennetix.Protocol;

namespace Rennetix.ProtocolSNMP {
    [DataContract]
    public class ServiceSNMPCfg : ServiceCfg {
        public const String XML_ATTR_OID_List = "OIDList";
        private List<string> _oidList = new List<string>();

        /// <summary>
        /// Liste des OID des informations SNMP qui proviennent soit du device en s'enregistrant si le device utilise des SNMP Inform / Trap
        /// soit du service en faisant un appel SNMP Read soit pour du Read soit pour du Write (d’où l'intérêt d'avoir cette liste)
        /// </summary>
        [DataMember]
        public virtual List<String> OIDList
        {
            // The setter accepts null, which replaces the default empty list.
            get { return _oidList; }
            set { _oidList = value; }
        }

        /// <summary>
        /// The OIDList attribute is split on ';' with empty entries kept, so "a;;b" yields three
        /// items and a trailing ';' adds an empty OID.
        /// </summary>
        public ServiceSNMPCfg(XElement elt_cfg)
            : base(elt_cfg) {
            XAttribute attrOIDList = elt_cfg.Attribute(XML_ATTR_OID_List);
            if (attrOIDList != null) {
                String[] values = attrOIDList.Value.Split(';');
                _oidList = values.ToList<string>();
            }
        }
    }

}
