/*
 * Groups device configurations with their device parameters for DataContract serialization, and
 * the constructor creates both lists empty. Add appends only to the configuration list, while
 * Clear empties both.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.Concurrent;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.Device
{
    [DataContract]
    public class DevicesConfigs
    {
        #region properties
        [DataMember]
        public List<DeviceConfig> DevCfgList { get; set; }

        [DataMember]
        public List<DeviceParameters> DevicesParameters { get; set; }
        #endregion

        #region constructors
        public DevicesConfigs()
        {
            this.DevCfgList = new List<DeviceConfig>();

            this.DevicesParameters = new List<DeviceParameters>();
        }
        #endregion

        #region methods
        public void Add(DeviceConfig devCfg)
        {
            this.DevCfgList.Add(devCfg);
        }
        public void Clear()
        {
            this.DevCfgList.Clear();
            this.DevicesParameters.Clear();
        }
        #endregion
    }
}
