/*
 * Serves as the base for device values that are updated by incoming SNMP traps rather than by
 * polling. Init registers the value with the trap manager of the DriverSNMPMgr singleton for the
 * OIDs in its ServiceSNMPCfg, and UnloadDeviceValue unregisters it with the same list. Subclasses
 * receive messages through UpdateTrapValue and can use DetermineTrapOid to derive the OID and
 * identifier they match against.
 */
using Dart.Snmp;
using Rennetix.ProtocolSNMP.Device;
using Rennetix.Device;
using log4net;
using Rennetix.Driver;
using Rennetix.Services;

namespace Rennetix.ProtocolSNMP
{
    public abstract class SNMPTrapDeviceValue : DeviceValue
    {
         #region Fields
        private ILog _log = LogManager.GetLogger(typeof(SNMPTrapDeviceValue));
        #endregion

        public SNMPTrapDeviceValue():base()
        {

        }

        /// <summary>
        /// Cfg must be a ServiceSNMPCfg and BaseDevice an SNMPDevice, because both are dereferenced
        /// for logging before registering.
        /// </summary>
        public override void Init()
        {
            base.Init();
            ServiceSNMPCfg servicecfg = Cfg as ServiceSNMPCfg;
            SNMPDevice device = this.BaseDevice as SNMPDevice;
            _log.DebugFormat("Trap registering for Device:{0}, Service:{1}", device.Name, servicecfg.ServiceName);
            DriverSNMPMgr.Instance.TrapManager.Register(this, servicecfg.OIDList);
        }

        /// <summary>
        /// Passes UnRegister the OID list as it stands at unload time, not a copy kept from Init.
        /// </summary>
        public override void UnloadDeviceValue()
        {
            base.UnloadDeviceValue();
            ServiceSNMPCfg servicecfg = this.Cfg as ServiceSNMPCfg;
            SNMPDevice device = this.BaseDevice as SNMPDevice;
            _log.DebugFormat("Trap unregistering for Device:{0}, Service:{1}", device.Name, servicecfg.ServiceName);
            DriverSNMPMgr.Instance.TrapManager.UnRegister(this, servicecfg.OIDList);
        }

        /// <summary>
        /// Use to determine a trap unique identifier (Oid) depending of trap type received.
        /// In the context of a device Value , this identifier is compare with the one in the ServiceSNMPCfg (list of Oid associated with a service)
        /// </summary>
        /// <param name="receivedMessage"></param>
        /// <param name="trapOid"></param>
        /// <param name="uniqueIdentifier"></param>
        protected void DetermineTrapOid(MessageBase receivedMessage, out string trapOid, out string uniqueIdentifier)
        {
            // Inform messages and unknown message types leave both outputs empty, so callers get
            // no OID to match.
            trapOid = string.Empty;
            uniqueIdentifier = string.Empty;

            if (receivedMessage is InformMessage)
            {
                InformMessage message = receivedMessage as InformMessage;
                _log.WarnFormat("InformMessage Trap is not managed for this IBasicAlarms service for this device!");
            }
            else if (receivedMessage is TrapMessage)
            {
                TrapMessage message = receivedMessage as TrapMessage;
                // For a v1 trap the OID is the enterprise OID plus the specific trap number. For
                // example, enterprise 1.3.6.1.2.1 with specific trap 5 gives 1.3.6.1.2.1.5. The
                // identifier is the agent's uptime as text.
                trapOid = message.Enterprise + "." + message.SpecificTrap;
                uniqueIdentifier = message.SysUpTime.ToString();
            }
            else if (receivedMessage is NotificationMessage)
            {
                NotificationMessage message = receivedMessage as NotificationMessage;
                trapOid = message.Oid;
                uniqueIdentifier = message.SysUpTime.ToString();
            }
            else
            {
                // we only care about trap/inform message here
                _log.WarnFormat("Unknown Trap message type received ");

            }
        }

        public abstract void UpdateTrapValue(MessageBase message);
    }
}
