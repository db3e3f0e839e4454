/*
 * Supplies a fixed load-type value, three-phase three-wire, without reading the device.
 * ReadServiceForced returns the stored value renamed to the service's final name.
 */
using System.Collections.Generic;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueE2XE3XLoadType : DeviceValue
    {
        #region Constructors
        public DirisValueE2XE3XLoadType()
        {
            m_protoValue = new OneWordModBusValue();
            //For M2c,A40 and COUNTIS E43
            SetServiceValue(new CValueAG(string.Empty, ((int)PhaseSystem.ThreePhase3Wire).ToString(), ServiceValueType.List));
        }
        #endregion

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var serviceValue = GetServiceValue();
        }

        /// <summary>
        /// No Modbus read happens. The same stored value object is returned each time, with its
        /// ServiceName overwritten by Cfg.FinalServiceName.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            var serviceValue = GetServiceValue();
            serviceValue.ServiceName = this.Cfg.FinalServiceName;
            return new CmdResultOK(s_dev_name, this.Cfg.FinalServiceName, serviceValue);
        }
    }
}
