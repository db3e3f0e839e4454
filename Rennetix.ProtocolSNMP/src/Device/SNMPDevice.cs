using Rennetix.Device;
using Rennetix.Driver;

namespace Rennetix.ProtocolSNMP.Device {
    /// <summary>
    /// Basic implementation of a ReadeableDevice for SNMP devices.
    /// </summary>
    public abstract class SNMPDevice : BaseDevice{
                
        /// <summary>
        /// Each device owns a new ProtocolSNMP built from its driver and config, handed to
        /// BaseDevice.
        /// </summary>
        public SNMPDevice(DriverSNMP driver, ProtocolSNMPCfg config)
            : base(new ProtocolSNMP(driver, config)) {

        }

    }
}
