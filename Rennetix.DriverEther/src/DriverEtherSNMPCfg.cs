/*
 * Extends the Ethernet driver configuration with a list of MIB file names, which the constructor
 * creates empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

namespace Rennetix.DriverEther
{
    [Serializable]
    [DataContract]
    public class DriverEtherSNMPCfg : DriverEtherCfg
    {
        #region Constructor

        public DriverEtherSNMPCfg() : base()
        {
            _mibFiles = new List<string>();
        }

        #endregion

        #region Public Members

        private List<string> _mibFiles;

        [XmlIgnore]
        public List<string> MibFiles
        {
            // Recreates the list whenever the field is null, so callers never receive null.
            get
            {
                if (_mibFiles == null)
                {
                    _mibFiles = new List<string>();
                }
                return _mibFiles;
            }
            private set { _mibFiles = value; }
        }

        #endregion

    }
}
