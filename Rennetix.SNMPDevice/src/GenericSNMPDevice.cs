/*
 * Defines three SNMP device types that share one pattern. Each constructor asks the DriverSNMPMgr
 * singleton for the driver that matches the configured driver settings and passes it, with the
 * SNMP protocol settings, to the base device. It then loads the type's single MIB file into that
 * driver. A static factory on each type supplies a blank DeviceConfig preset to the native SNMP
 * port.
 */
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Device;
using System.Collections.Generic;
using Rennetix.DriverEther;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer.Model;

namespace Rennetix.SNMPDevice
{
    /// <summary>
    /// Device types differ only in which MIB file they load and which driver config type they start
    /// with.
    /// </summary>
    public class GenericSNMPDevice : ProtocolSNMP.Device.SNMPDevice
    {
        public const string MIB_FILE = "";
   
        /// <summary>
        /// The base constructor runs first, so the base device exists before the MIB is loaded. The
        /// body reaches the driver through a second GetDriver call with the same DriverConfig.
        /// </summary>
        public GenericSNMPDevice(DeviceConfig deviceCfg)
            : base(DriverSNMPMgr.Instance.GetDriver(deviceCfg.DriverConfig) as DriverSNMP, deviceCfg.ProtoConfig as ProtocolSNMPCfg)
        { 
           (DriverSNMPMgr.Instance.GetDriver(deviceCfg.DriverConfig) as DriverSNMP).LoadMibs(new List<string> {MIB_FILE}); 
        }
        
        /// <summary>
        /// Returns a new config on each call. Of the driver settings, only the port is preset, to
        /// ProtocolSNMPCfg.NATIVE_PORT.
        /// </summary>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig dConfig = new DeviceConfig();
            dConfig.ProtoConfig = new ProtocolSNMPCfg();
            dConfig.DriverConfig = new DriverEtherSNMPCfg();
            (dConfig.DriverConfig as DriverEtherCfg).Port = ProtocolSNMPCfg.NATIVE_PORT;

            return dConfig;
        }
    }

    public class VerticalPDUDevice : ProtocolSNMP.Device.SNMPDevice
    {
        public const string MIB_FILE = "ixvetiaPDU.MIB";     

        public VerticalPDUDevice(DeviceConfig deviceCfg)
            : base(DriverSNMPMgr.Instance.GetDriver(deviceCfg.DriverConfig) as DriverSNMP, deviceCfg.ProtoConfig as ProtocolSNMPCfg)
        { (DriverSNMPMgr.Instance.GetDriver(deviceCfg.DriverConfig) as DriverSNMP).LoadMibs(new List<string> { MIB_FILE }); }

        /// <summary>
        /// Same factory shape as the other types; only the driver config class differs.
        /// </summary>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig dConfig = new DeviceConfig();
            dConfig.ProtoConfig = new ProtocolSNMPCfg();
            // This type starts from a plain DriverEtherCfg, where the other device types use
            // DriverEtherSNMPCfg.
            dConfig.DriverConfig = new DriverEtherCfg();
            (dConfig.DriverConfig as DriverEtherCfg).Port = ProtocolSNMPCfg.NATIVE_PORT;

            return dConfig;
        }
    }

    public class HorizontalPDUDevice : ProtocolSNMP.Device.SNMPDevice
    {
        /// <summary>
        /// The doubled backslash is the C# escape for one path separator, so the file is looked up
        /// in a subfolder.
        /// </summary>
        public const string MIB_FILE = "Mib_files\\iPDUv080_horizontal.mib";
        public HorizontalPDUDevice(DeviceConfig deviceCfg)
            : base(DriverSNMPMgr.Instance.GetDriver(deviceCfg.DriverConfig) as DriverSNMP, deviceCfg.ProtoConfig as ProtocolSNMPCfg)
        { (DriverSNMPMgr.Instance.GetDriver(deviceCfg.DriverConfig) as DriverSNMP).LoadMibs(new List<string> { MIB_FILE }); }

        /// <summary>
        /// Returns a new config on each call, with the driver port set to
        /// ProtocolSNMPCfg.NATIVE_PORT.
        /// </summary>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig dConfig = new DeviceConfig();
            dConfig.ProtoConfig = new ProtocolSNMPCfg();
            dConfig.DriverConfig = new DriverEtherSNMPCfg();
            (dConfig.DriverConfig as DriverEtherCfg).Port = ProtocolSNMPCfg.NATIVE_PORT;

            return dConfig;
        }
    }

    
}
