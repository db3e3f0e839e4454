/*
 * Converts between the remote-reading DTOs and the device, driver, protocol, scheduler and
 * server-side action configuration objects, and copies catalog definitions into DTOs. Nearly every
 * conversion is a Map overload chosen by the argument's compile-time type. Overloads that take a
 * base type test the runtime type in a fixed order, forward through an as-cast to the specific
 * overload, and return null when nothing matches. A device TypeName is split into a device type
 * and a protocol in one direction and rebuilt with an underscore in the other. Mapping a task
 * batch clears a shared device-to-driver cache, which each action mapping then fills through a
 * configuration service lookup.
 */
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.RemoteReading.Dto;
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using log4net;
using Rennetix.DriverSerial;
using Rennetix.DriverEther;
using Rennetix.Driver;
using Rennetix.ProtocolModBus;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolCommand;
using Rennetix.Device;
using System.ServiceModel;
using Rennetix.Model.Base;
using Rennetix.Protocol;
using Rennetix.ServerItExchange;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// All members are static, so the logger and the device-to-driver dictionary are process-wide
    /// and shared by every caller. The dictionary is a ConcurrentDictionary, so concurrent action
    /// mappings can read and add entries on it. It holds device ids as keys and driver ids as
    /// values.
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// Log for this class
        /// </summary>
        private static ILog s_logger = LogManager.GetLogger(typeof(Mapper));

       /// <summary>
       /// static class stored in memory device ID and driver ID
       /// </summary>
        static ConcurrentDictionary<string, string> _deviceIdAndDriverId = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Map string to proto
        /// </summary>
        /// <param name="protoType">string proto</param>
        /// <returns>DeviceProtocolType</returns>
        public static DeviceProtocolType Map(string protoType)
        {
            // None is the fallback; Enum.TryParse also sets the out value to the default enum value
            // (None) when parsing fails.
            DeviceProtocolType protocolType = DeviceProtocolType.None;
            // Enum.TryParse without an ignoreCase argument is case-sensitive and also accepts
            // numeric text. For example, "1" yields whatever value 1 is, even when no member is
            // named for it. Null or unknown text makes it fail.
            Enum.TryParse(protoType, out protocolType);        
            // The boolean result of TryParse is not used, so the method returns None both for text
            // that failed to parse and for the text "None" itself.
            return protocolType;
        }

        /// <summary>
        /// Map typeName to proto
        /// </summary>
        /// <param name="typeName">proto type</param>
        /// <returns>DeviceProtocolType</returns>
        public static DeviceProtocolType MapToDeviceDtoProtocolType(string typeName)
        {
            // The protocol is the part after the first underscore; with no underscore IndexOf
            // gives -1, so the whole name is parsed. For "Meter_ModBus" the text parsed is
            // "ModBus", compared ignoring case, falling back to None.
            return typeName.Substring(typeName.IndexOf("_") + 1).ToEnum<DeviceProtocolType>(true, DeviceProtocolType.None);
        }

        /// <summary>
        /// Map DriverEtherCfg to EndPointIPDto
        /// </summary>
        /// <param name="source">DriverEtherCfg</param>
        /// <returns>EndPointIPDto</returns>
        public static EndPointIPDto Map(DriverEtherCfg source)
        {
            // A fresh DTO is created and filled by the two-argument overload, so the field copy is
            // written once and shared by both entry points.
            EndPointIPDto destination = new EndPointIPDto();
            return Map(source, destination);
        }

        /// <summary>
        /// Map DriverEtherCfg to EndPointIPDto
        /// </summary>
        /// <param name="source">DriverEtherCfg</param>
        /// <param name="destination">EndPointIPDto</param>
        /// <returns>EndPointIPDto</returns>
        public static EndPointIPDto Map(DriverEtherCfg source, EndPointIPDto destination)
        {
            // Address and Port are the only ether settings copied. A DriverEtherSNMPCfg reaches
            // this overload as a DriverEtherCfg, and its SNMP settings travel separately in
            // ProtocolSNMPDto.
            destination.Address = source.IpAddress;
            destination.Port = source.Port;
            // The same destination instance is returned, so the caller's object is filled in place
            // and the call can be chained.
            return destination;
        }

        /// <summary>
        /// Map DriverSerialCfg to EndPointSerialDto
        /// </summary>
        /// <param name="source">DriverSerialCfg</param>
        /// <returns>EndPointSerialDto</returns>
        public static EndPointSerialDto Map(DriverSerialCfg source)
        {
            // Same pattern as the ether overload: a new EndPointSerialDto is filled by the
            // two-argument overload.
            EndPointSerialDto destination = new EndPointSerialDto();
            return Map(source, destination);
        }

        /// <summary>
        /// Map DriverSerialCfg to EndPointSerialDto
        /// </summary>
        /// <param name="source">DriverSerialCfg</param>
        /// <param name="destination">EndPointSerialDto</param>
        /// <returns>EndPointSerialDto</returns>
        public static EndPointSerialDto Map(DriverSerialCfg source, EndPointSerialDto destination)
        {
            destination.BaudRate = source.BaudRate;
            // DataBits is cast to int for the DTO and back to uint in the reverse mapping.
            // Everyday values such as 7 or 8 therefore survive a round trip unchanged.
            destination.DataBits = (int)source.DataBits;
            // Parity and StopBits are assigned without a cast, so the DTO and the driver config
            // must declare compatible types for them.
            destination.Parity = source.Parity;
            // The config's Port holds the serial port name and becomes PortName on the DTO.
            destination.PortName = source.Port;
            destination.StopBits = source.StopBits;
            return destination;
        }

        /// <summary>
        /// Map DriverCfg to EndPointDto
        /// </summary>
        /// <param name="source">DriverCfg</param>
        /// <returns>EndPointDto type</returns>
        private static EndPointDto Map(DriverCfg source)
        {
            // Null stays the result when source is null or is a driver kind not tested below. The
            // DeviceConfig mapping then leaves EndPoint null.
            EndPointDto destination = null;

            //if DriverEtherSNMPCfg
            if (source is DriverEtherSNMPCfg)
            {
                // DriverEtherSNMPCfg is assignable to DriverEtherCfg, as the DriverEtherCfg
                // variable in the reverse mapping shows. Both branches end in the same ether
                // overload and produce a plain EndPointIPDto carrying only address and port.
                destination = Map(source as DriverEtherSNMPCfg as DriverEtherCfg);
            }
            //if DriverEtherCfg
            else if (source is DriverEtherCfg)
            {
                destination = Map(source as DriverEtherCfg);
            }
            //if DriverSerialCfg
            else if (source is DriverSerialCfg)
            {
                // A serial driver becomes an EndPointSerialDto. The as-cast here cannot produce
                // null, because the is test just passed.
                destination = Map(source as DriverSerialCfg);
            }
            // The declared type is the EndPointDto base, so callers must test the runtime type to
            // reach the address or the serial fields.
            return destination;
        }
        
        /// <summary>
        /// Map EndPointIPDto to DriverEtherCfg
        /// </summary>
        /// <param name="source">EndPointIPDto</param>
        /// <param name="destination">DriverEtherCfg</param>
        /// <returns>Driver Ether Configuration</returns>
        public static DriverEtherCfg Map(EndPointIPDto source, DriverEtherCfg destination)
        {
            // Only address and port are written. Every other member of destination keeps the value
            // it had when the caller created it.
            destination.IpAddress = source.Address;
            destination.Port = source.Port;
            return destination;
        }

        /// <summary>
        /// Map EndPointIPDto to DriverEtherCfg
        /// </summary>
        /// <param name="source">EndPointIPDto</param>
        /// <param name="proto">proto</param>
        /// <returns>DriverEtherCfg</returns>
        public static DriverEtherCfg Map(EndPointIPDto source, ProtocolDto proto) 
        {           
            // The driver subtype follows the protocol, not the endpoint. An EndPointIPDto paired
            // with a ProtocolSNMPDto becomes a DriverEtherSNMPCfg, which restores the subtype that
            // the config-to-DTO direction collapsed into EndPointIPDto.
            DriverEtherCfg destination;

            //if protocol SNMP create DriverEtherSNMPCfg
            if (proto is ProtocolSNMPDto)
            {
                destination = new DriverEtherSNMPCfg();
            }
            //create DriverEtherCfg
            else
            {
                // Any other protocol, including a null one, gives a plain DriverEtherCfg.
                destination = new DriverEtherCfg();
            }
            // Both kinds go through the DriverEtherCfg-destination overload, which accepts the
            // SNMP subtype because it is a DriverEtherCfg.
            return Map(source, destination);
        }

        /// <summary>
        /// Map EndPointSerialDto to DriverSerialCfg
        /// </summary>
        /// <param name="source">EndPointSerialDto</param>
        /// <param name="destination">DriverSerialCfg</param>
        /// <returns>DriverSerialCfg</returns>
        public static DriverSerialCfg Map(EndPointSerialDto source, DriverSerialCfg destination)
        {
            destination.BaudRate = source.BaudRate;
            // This reverses the serial copy, and PortName goes back into Port. The cast to uint is
            // unchecked by default, so only a non-negative DataBits keeps its number; for example,
            // -1 would arrive as 4294967295.
            destination.DataBits = (uint)source.DataBits;
            destination.Parity = source.Parity;
            destination.Port = source.PortName;
            destination.StopBits = source.StopBits;
            return destination;
        }

        /// <summary>
        /// Map EndPointSerialDto to DriverSerialCfg
        /// </summary>
        /// <param name="source">EndPointSerialDto</param>
        /// <returns>DriverSerialCfg</returns>
        public static DriverSerialCfg Map(EndPointSerialDto source)
        {           
            // A new DriverSerialCfg is created here, whereas the ether path picks the driver class
            // from the protocol. Serial endpoints have a single driver config type in this mapper.
            DriverSerialCfg destination = new DriverSerialCfg();
            return Map(source, destination);
        }

        /// <summary>
        /// Map EndPointDto to DriverCfg
        /// </summary>
        /// <param name="source">EndPointDto</param>
        /// <param name="proto">proto</param>
        /// <returns>Driver</returns>
        private static DriverCfg Map(EndPointDto source, ProtocolDto proto)
        {
            // The result is null for a null endpoint or an endpoint type not tested below. The
            // protocol is passed on only to the IP branch, because the serial branch does not
            // depend on it.
            DriverCfg destination = null;

            //if EndPointIPDto
            if (source is EndPointIPDto)
            {
                destination = Map(source as EndPointIPDto, proto);
            }
            //if EndPointSerialDto
            else if (source is EndPointSerialDto) 
            {
                destination = Map(source as EndPointSerialDto);
            }
            return destination;
        }

        /// <summary>
        /// Map ProtoCfg to ProtocolDto
        /// </summary>
        /// <param name="source">ProtoCfg</param>
        /// <returns>ProtocolDto</returns>
        public static ProtocolDto Map(ProtoCfg source)
        {           
            // The result is null for a null source or a protocol config type not listed below.
            // Each test hands the config to the overload for its concrete type.
            ProtocolDto destination = null;

            //if ModBusProtocolCfg
            if (source is ProtocolModBusCfg) 
            { 
                // This goes to the public one-argument ModBus overload. That overload also accepts
                // null, although the is test here never lets null through.
                destination = Map(source as ProtocolModBusCfg); 
            }
            //if SNMPProtocolCfg
            else if (source is ProtocolSNMPCfg) 
            { 
                // The SNMP and command overloads are private, so code outside this class can
                // convert those protocol configs only through this dispatcher.
                destination = Map(source as ProtocolSNMPCfg);           
            }
            //if CommandProtocolCfg
            else if (source is ProtocolCommandCfg) 
            { 
                destination = Map(source as ProtocolCommandCfg);
            }
            return destination;
        }

        /// <summary>
        /// Map ProtocolModBusCfg to ProtocolModbusDto
        /// </summary>
        /// <param name="source">ProtocolModBusCfg</param>
        /// <param name="destination">ProtocolModbusDto</param>
        /// <returns>ProtocolModbusDto</returns>
        public static ProtocolModbusDto Map(ProtocolModBusCfg source, ProtocolModbusDto destination)
        {
            // SlaveAddr is the only ModBus setting carried, and the DTO calls it SlaveAddress.
            destination.SlaveAddress = source.SlaveAddr;
            return destination;
        }

        /// <summary>
        /// Map ProtocolModBusCfg to ProtocolModbusDto
        /// </summary>
        /// <param name="source">ProtocolModBusCfg</param>
        /// <returns>ProtocolModbusDto</returns>
        public static ProtocolModbusDto Map(ProtocolModBusCfg source)
        {           
            ProtocolModbusDto destination = new ProtocolModbusDto();

            // A direct call with a null source still yields a new default ProtocolModbusDto rather
            // than null. The dispatcher above behaves differently: it returns null for null.
            if (source != null)
            {
                Map(source, destination);
            }
            return destination;
        }

        /// <summary>
        /// Map ProtocolSNMPCfg to ProtocolSNMPDto
        /// </summary>
        /// <param name="source">ProtocolSNMPCfg</param>
        /// <returns>ProtocolSNMPDto</returns>
        private static ProtocolSNMPDto Map(ProtocolSNMPCfg source)
        {           
            ProtocolSNMPDto destination = new ProtocolSNMPDto();

            // Same null rule as ModBus: a null SNMP config gives a default DTO, not null.
            if (source != null)
            {
                // Passwords, community strings and the user name are copied as strings without any
                // transformation in this method.
                destination.AuthentificationPassword = source.AuthentificationPassword;
                // These enum casts convert by underlying number, not by name.
                // Dto.AuthentificationProtocol, Dto.PrivacyProtocol and Dto.SnmpVersion must
                // therefore keep the same numeric values as their Rennetix.ProtocolSNMP
                // counterparts, or a setting changes meaning without any error.
                destination.AuthentificationProtocol = (Dto.AuthentificationProtocol)source.AuthentificationProtocol;
                destination.PrivacyPassword = source.PrivacyPassword;
                destination.PrivacyProtocol = (Dto.PrivacyProtocol)source.PrivacyProtocol;
                destination.ReadCommunity = source.ReadCommunity;
                destination.SNMPVersion = (Dto.SnmpVersion)source.SNMPVersion;
                destination.UserName = source.UserName;
                destination.WriteCommunity = source.WriteCommunity;
            }
            return destination;
        }

        /// <summary>
        /// Map ProtocolCommandCfg to ProtocolCommandDto
        /// </summary>
        /// <param name="source">ProtocolCommandCfg</param>
        /// <returns>ProtocolCommandDto</returns>
        private static ProtocolCommandDto Map(ProtocolCommandCfg source)
        {
            // The command protocol carries no settings, so the source is ignored and only the
            // DTO's type records the protocol. A null source also yields a new DTO.
            return new ProtocolCommandDto();
        }

        /// <summary>
        /// Map ProtocolDto to ProtoCfg
        /// </summary>
        /// <param name="source">ProtocolDto</param>
        /// <returns>ProtoCfg</returns>
        public static ProtoCfg Map(ProtocolDto source)
        {           
            // This is the reverse dispatcher. A null DTO or an unlisted DTO type yields a null
            // ProtoConfig.
            ProtoCfg destination = null;

            //if ModBusProtocolCfg
            if (source is ProtocolModbusDto) 
            { 
                destination = Map(source as ProtocolModbusDto); 
            }
            //if SNMPProtocolCfg
            else if (source is ProtocolSNMPDto) 
            { 
                // SNMP goes to the private reverse overload, which copies the same eight settings
                // back.
                destination = Map(source as ProtocolSNMPDto);
            }
            //if CommandProtocolCfg
            else if (source is ProtocolCommandDto) 
            { 
                destination = Map(source as ProtocolCommandDto);
            }
            return destination;
        }

        /// <summary>
        /// Map ProtocolSNMPDto to ProtocolSNMPCfg
        /// </summary>
        /// <param name="source">ProtocolSNMPDto</param>
        /// <returns>ProtocolSNMPCfg</returns>
        private static ProtocolSNMPCfg Map(ProtocolSNMPDto source)
        {
            // A null SNMP DTO gives a default ProtocolSNMPCfg rather than null, matching the null
            // rule of the opposite direction.
            ProtocolSNMPCfg destination = new ProtocolSNMPCfg();

            if (source != null)
            {
                destination.AuthentificationPassword = source.AuthentificationPassword;
                // These casts back by number are the inverse of the casts in the config-to-DTO
                // mapping. While the paired enums keep matching numbers, a round trip returns the
                // same settings.
                destination.AuthentificationProtocol = (Rennetix.ProtocolSNMP.AuthentificationProtocol)source.AuthentificationProtocol;
                destination.PrivacyPassword = source.PrivacyPassword;
                destination.PrivacyProtocol = (Rennetix.ProtocolSNMP.PrivacyProtocol)source.PrivacyProtocol;
                destination.ReadCommunity = source.ReadCommunity;
                destination.SNMPVersion = (Rennetix.ProtocolSNMP.SnmpVersion)source.SNMPVersion;
                destination.UserName = source.UserName;
                destination.WriteCommunity = source.WriteCommunity;
            }
            return destination;
        }

        /// <summary>
        /// Map ProtocolCommandDto to ProtocolCommandCfg
        /// </summary>
        /// <param name="source">ProtocolCommandDto</param>
        /// <returns>ProtocolCommandCfg</returns>
        private static ProtocolCommandCfg Map(ProtocolCommandDto source)
        {
            // As in the opposite direction, the command DTO's contents are ignored and only a new
            // empty config is produced.
            return new ProtocolCommandCfg();
        }

        /// <summary>
        /// Map ProtocolModbusDto to ProtocolModBusCfg
        /// </summary>
        /// <param name="source">ProtocolModbusDto</param>
        /// <param name="destination">ProtocolModBusCfg</param>
        /// <returns>ProtocolModBusCfg</returns>
        public static ProtocolModBusCfg Map(ProtocolModbusDto source, ProtocolModBusCfg destination)
        {
            // SlaveAddress goes back into SlaveAddr. No other member of destination is touched.
            destination.SlaveAddr = source.SlaveAddress;
            return destination;
        }

        /// <summary>
        /// Map ProtocolModbusDto to ProtocolModBusCfg
        /// </summary>
        /// <param name="source">ProtocolModbusDto</param>
        /// <returns>ProtocolModBusCfg</returns>
        public static ProtocolModBusCfg Map(ProtocolModbusDto source)
        {           
            ProtocolModBusCfg destination = new ProtocolModBusCfg();
            // There is no null check here. The dispatcher only calls this method after an is test,
            // so a null argument can come only from a direct caller, and it then fails at
            // source.SlaveAddress with a NullReferenceException.
            return Map(source, destination);
        }

        /// <summary>
        /// Map DeviceConfig to DeviceDto
        /// </summary>
        /// <param name="source">DeviceConfig</param>
        /// <returns>DeviceDto</returns>
        public static DeviceDto Map(DeviceConfig source)
        {           
            DeviceDto destination = null;
            // A null config gives a null DTO. Otherwise the two-argument overload fills a new DTO
            // and returns that same instance.
            if (source != null)
            {
                destination = new DeviceDto();
                destination = Map(source, destination);
            }
            return destination;
        }

        /// <summary>
        /// Map Device to DeviceDto
        /// </summary>
        /// <param name="device">DeviceModelBase</param>
        /// <returns>DeviceDto</returns>
        public static DeviceDto Map(DeviceModelBase device)
        {
            //Device could be null depending on network information
            DeviceDto destination = null;
            if (device != null)
            {
                // Name comes from the device model, while the overload below sets ID from the
                // config's Name, so the two values can differ.
                destination = Map(device.Name, device.DCSConfig);
                // A device without DCSConfig maps to null, so GroupName and SiteIPAddress are only
                // written onto a real DTO.
                if (destination != null)
                {
                    destination.GroupName = device.GroupName;
                    // The address is read through device.Site, so a device that has a DCSConfig
                    // must also have a Site.
                    destination.SiteIPAddress = device.Site.IpAddress;
                }
            }
            return destination;
        }

        /// <summary>
        /// Map DeviceConfig to DeviceDto
        /// </summary>
        /// <param name="deviceName">deviceName</param>
        /// <param name="source">DeviceConfig</param>
        /// <returns>DeviceDto</returns>
        public static DeviceDto Map(string deviceName, DeviceConfig source)
        {
            DeviceDto destination = null;
            if (source != null)
            {
                destination = new DeviceDto();
                destination = Map(source, destination);
                // Name is written after the fill because the fill sets ID but never Name. Here
                // Name takes the caller's deviceName.
                destination.Name = deviceName;
            }
            return destination;
        }

        /// <summary>
        /// Map DeviceConfig to DeviceDto
        /// </summary>
        /// <param name="source">DeviceConfig</param>
        /// <param name="destination">Device Dto</param>
        /// <returns>DeviceDto</returns>
        public static DeviceDto Map(DeviceConfig source, DeviceDto destination)
        {
            // With a null source, destination comes back untouched. When source is not null,
            // destination must be non-null because it is written without a check.
            if (source != null)
            {
                // The config's Name becomes the DTO's ID. The reverse mapping writes ID back into
                // Name, so ID is the value that survives a round trip.
                destination.ID = source.Name;
                // Type and ProtocolType both come from the single TypeName. For example,
                // "Sensor_None" gives Type "Sensor", and "None" parsed to DeviceProtocolType.None.
                destination.Type = MapToDeviceDtoType(source.TypeName);
                destination.ProtocolType = MapToDeviceDtoProtocolType(source.TypeName);
                // EndPoint and Protocol are mapped independently. An unrecognised driver config or
                // protocol config leaves the matching DTO member null.
                destination.EndPoint = Map(source.DriverConfig);
                destination.Protocol = Map(source.ProtoConfig);
            }
            return destination;
        }

        /// <summary>
        /// Map DeviceDto to DeviceConfig
        /// </summary>
        /// <param name="source">DeviceDto</param>
        /// <returns>DeviceConfig</returns>
        internal static DeviceConfig Map(DeviceDto source)
        {
            // A null DTO yields an empty DeviceConfig rather than null, because the fill below
            // skips everything when source is null.
            DeviceConfig destination = new DeviceConfig();
            return Map(source, destination);
        }

        /// <summary>
        /// Map DeviceDto to DeviceConfig
        /// </summary>
        /// <param name="source">DeviceDto</param>
        /// <param name="destination">DeviceConfig</param>
        /// <returns>DeviceConfig</returns>
        public static DeviceConfig Map(DeviceDto source, DeviceConfig destination)
        {
            if (source != null)
            {
                // ID goes back into Name, the reverse of the config-to-DTO mapping. The DTO's Name
                // is never written to the config.
                destination.Name = source.ID;
                // TypeName is rebuilt as device type, underscore, protocol name. Type "Sensor"
                // with None gives "Sensor_None", which splits back into the same pair. Type "A_B"
                // with None gives "A_B_None", which splits back into Type "A" and protocol text
                // "B_None". That text does not parse, so the protocol falls back to None.
                destination.TypeName = MapToDeviceConfigTypeName(source.Type, source.ProtocolType);
                // The protocol DTO is passed so the driver subtype can be chosen from it. A null
                // or unrecognised EndPoint gives a null DriverConfig.
                destination.DriverConfig = Map(source.EndPoint, source.Protocol);
                // ProtoConfig is mapped from the same Protocol DTO. For an IP endpoint with SNMP,
                // the result is both a DriverEtherSNMPCfg and a ProtocolSNMPCfg.
                destination.ProtoConfig = Map(source.Protocol);
            }     
            return destination;
        }
        /// <summary>
        /// Map TriggerDto to Trigger
        /// </summary>
        /// <param name="triggerDto">TriggerDto</param>
        /// <returns>Trigger</returns>
        internal static Rennetix.ScheduleWCFSidesItf.Trigger Map(TriggerDto triggerDto)
        {
            Rennetix.ScheduleWCFSidesItf.Trigger trigger = null;

            // Only cyclic triggers are converted. Any other TriggerDto type, and a null one (the
            // is test fails on null), is logged as an error and produces null.
            if (triggerDto is TriggerCyclicDto)
            {
                trigger = Map(triggerDto as TriggerCyclicDto);
            } 
            else 
            {
                s_logger.ErrorFormat("Unknown TriggerDto::Trigger={0}", triggerDto);
            }

            return trigger;
        }
        
        /// <summary>
        /// Map TriggerCyclicDto to Trigger (CyclicFreqTrigger)
        /// </summary>
        /// <param name="triggerDto">TriggerCyclicDto</param>
        /// <returns>CyclicFreqTrigger</returns>
        internal static Rennetix.ScheduleWCFSidesItf.Trigger Map(TriggerCyclicDto triggerDto)
        {
            // The DTO's Interval goes to the CyclicFreqTrigger constructor. Delay is a zero-tick
            // TimeSpan, equal to TimeSpan.Zero.
            Rennetix.ScheduleWCFSidesItf.CyclicFreqTrigger trigger = new Rennetix.ScheduleWCFSidesItf.CyclicFreqTrigger(triggerDto.Interval)
            {
                Delay = new TimeSpan(0)
            };
            
            return trigger;
        }

        /// <summary>
        /// Map ActionDto to ActionConfig
        /// </summary>
        /// <param name="actionDto">ActionDto</param>
        /// <returns>ActionConfig</returns>
        internal static Rennetix.ScheduleWCFSidesItf.ActionConfig Map(ActionDto actionDto, ClientDto clientDto, SiteModelBase siteModel, string clientIPAddress)
        {
            // The result stays null until a branch matches. Tests run from top to bottom and the
            // first match wins, so if a listed DTO type derives from one listed later, its branch
            // must stay above the base type's branch.
            Rennetix.ScheduleWCFSidesItf.ActionConfig actionConfig = null;

            if (actionDto is ActionGenericMODBUSValueDto)
            {
                actionConfig = Map(actionDto as ActionGenericMODBUSValueDto, siteModel, clientIPAddress);
            }
            else if (actionDto is Dto.Action.ServerIt.ActionGenericSNMPValueDto)
            {
                // The two SNMP action DTOs are named through their full Dto.Action.ServerIt path.
                // Each goes to its own overload below.
                actionConfig = Map(actionDto as Dto.Action.ServerIt.ActionGenericSNMPValueDto, siteModel, clientIPAddress);
            }
            else if (actionDto is Dto.Action.ServerIt.ActionGenericSNMPAlarmDto)
            {
                actionConfig = Map(actionDto as Dto.Action.ServerIt.ActionGenericSNMPAlarmDto, siteModel, clientIPAddress);
            }
            else if (actionDto is ActionServerITDto)
            {
                actionConfig = Map(actionDto as ActionServerITDto, siteModel, clientIPAddress);
            }
            else if (actionDto is ActionServerITDiagnosticDto)
            {
                actionConfig = Map(actionDto as ActionServerITDiagnosticDto, siteModel, clientIPAddress);
            }
            else if (actionDto is ActionSoftAlarmStateServerITDto)
            {
                actionConfig = Map(actionDto as ActionSoftAlarmStateServerITDto, siteModel, clientIPAddress);
            }
            else if (actionDto is ActionSoftAlarmThresholdServerITDto)
            {
                actionConfig = Map(actionDto as ActionSoftAlarmThresholdServerITDto, siteModel, clientIPAddress);
            }
            else if (actionDto is ActionSoftAlarmDifferentialServerITDto)
            {
                actionConfig = Map(actionDto as ActionSoftAlarmDifferentialServerITDto, siteModel, clientIPAddress);
            }
            else if (actionDto is ActionDevicePollingServerITDto)
            {
                actionConfig = Map(actionDto as ActionDevicePollingServerITDto, siteModel, clientIPAddress);
            }
            else
            {
                // A null or unlisted action is logged and produces null, and no ClientId is set.
                s_logger.ErrorFormat("Unknown ActionITDto::Trigger={0}", actionDto);
            }

            // ClientId is only copied onto a config that was actually created. With a null
            // clientDto, the null-conditional leaves ClientId null.
            if (actionConfig != null)
            {
                //copy the id from request
                actionConfig.ClientId = clientDto?.Identifier;
            }

            return actionConfig;
        }

        /// <summary>
        /// This builds the polling config from the service factory with a null variant. The
        /// factory's result must be an ActionConfigServerItCommunicationAlarmVar, or the cast
        /// throws InvalidCastException.
        /// </summary>
        internal static ActionConfigServerItBase Map(ActionDevicePollingServerITDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            ActionConfigServerItCommunicationAlarmVar actionConfig = (ActionConfigServerItCommunicationAlarmVar)new ActionConfigServiceFactory().CreateActionConfig(actionDto.DeviceServiceName, null);
            actionConfig.DeviceId = actionDto.DeviceID;
            actionConfig.SiteId = siteModel.SiteId;
            // GetDriverId may query the configuration service for this device and caches the id
            // for the rest of the current batch. An unknown device leaves DriverId without a
            // driver id.
            actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
            actionConfig.DcsIpAddress = siteModel.IpAddress;
            actionConfig.ServerItAddress = serverItIPAddress;
            // The conf element is created by the config itself and is only added to it once every
            // field below has been set.
            IServerItConfElt serverItConfElt = actionConfig.CreateServerItConfElt();
            //variable information
            serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
            serverItConfElt.ServerITReference = actionDto.VariableReference;
            serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
            // Index is 16 bits wide. For an integer index, the unchecked cast keeps only the low
            // 16 bits, so 65536 becomes 0 and 65537 becomes 1.
            serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
            // eBehavior is cast by number from TreatBehavior, so the DTO's values must match
            // eBehavior's numbers.
            serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
            serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
            //Set last sample timestamp
            serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
            //Set parameter
            serverItConfElt.Param = actionDto.Param;

            actionConfig.AddServerItCfgElt(serverItConfElt);

            s_logger.Debug(actionConfig);
            return actionConfig;
        }

        /// <summary>
        /// Map ActionServerITDto to ActionConfigServiceServerItBase
        /// </summary>
        /// <param name="actionDto">ActionServerITDto</param>
        /// <returns>ActionConfigServiceServerItBase</returns>
        internal static ActionConfigServiceServerItBase Map(ActionServerITDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {            
            // When CustomVariable is true, the service factory receives the variant
            // "CustomVariable"; when it is false, it receives an empty string. The result is cast
            // to the ActionConfigServiceServerItBase base, so any config derived from it is
            // accepted.
            ActionConfigServiceServerItBase actionConfig = (ActionConfigServiceServerItBase)new ActionConfigServiceFactory().CreateActionConfig(actionDto.DeviceServiceName, actionDto.CustomVariable ? "CustomVariable" : string.Empty);
            actionConfig.DeviceId = actionDto.DeviceID;
            actionConfig.SiteId = siteModel.SiteId;
            // DriverId follows the same cached lookup as the other action mappings. SiteId and
            // DcsIpAddress both come from the site model passed in by the caller.
            actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
            actionConfig.DcsIpAddress = siteModel.IpAddress;
            actionConfig.ServerItAddress = serverItIPAddress;
            IServerItConfElt serverItConfElt = actionConfig.CreateServerItConfElt();
            //variable information
            serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
            serverItConfElt.ServerITReference = actionDto.VariableReference;
            serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
            serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
            serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
            serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
            //Set last sample timestamp
            serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
            //Set parameter
            serverItConfElt.Param = actionDto.Param;

            actionConfig.AddServerItCfgElt(serverItConfElt);

            s_logger.Debug(actionConfig);
            return actionConfig;
        }

        /// <summary>
        /// Map ActionServerITDiagnosticDto to ActionConfigServerItBase
        /// </summary>
        /// <param name="actionDto">ActionServerITDiagnosticDto</param>
        /// <returns>ActionConfigServerItBase</returns>
        internal static ActionConfigServerItBase Map(ActionServerITDiagnosticDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            // Diagnostics use their own factory, keyed by DiagnosticServiceName, and build no conf
            // element.
            ActionConfigDiagnosticServerIt actionConfig = (ActionConfigDiagnosticServerIt)new ActionConfigDiagnosticFactory().CreateActionConfig(actionDto.DiagnosticServiceName, null);
            actionConfig.DeviceId = actionDto.DeviceID;
            actionConfig.SiteId = siteModel.SiteId;
            actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
            actionConfig.DcsIpAddress = siteModel.IpAddress;
            actionConfig.ServerItAddress = serverItIPAddress;
            // Here ServiceTypeName sits directly on the config, whereas the other action mappings
            // set it on their conf element.
            actionConfig.ServiceTypeName = actionDto.DiagnosticServiceName;
          
            s_logger.Debug(actionConfig);
            return actionConfig;
        }
        
        /// <summary>
        /// Map ActionSoftAlarmStateServerITDto to ActionConfigServerItSoftStatesAlarmsVar
        /// </summary>
        /// <param name="actionDto">ActionSoftAlarmStateServerITDto</param>
        /// <returns>ActionConfigServerItSoftStatesAlarmsVar</returns>
        internal static ActionConfigServerItSoftStatesAlarmsVar Map(ActionSoftAlarmStateServerITDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            ActionConfigServerItSoftStatesAlarmsVar actionConfig = null;

            // The soft-alarm mappings check actionDto and return null for a null DTO. The polling,
            // service and generic mappings have no such check.
            if (actionDto != null)
            {
                actionConfig = (ActionConfigServerItSoftStatesAlarmsVar)new ActionConfigSoftAlarmFactory().CreateActionConfig(actionDto.DeviceServiceName, null);
                actionConfig.DeviceId = actionDto.DeviceID;
                actionConfig.SiteId = siteModel.SiteId;
                actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
                actionConfig.DcsIpAddress = siteModel.IpAddress;
                actionConfig.ServerItAddress = serverItIPAddress;
                // CreateServerItConfElt must return a ServerItConfEltSoftStateAlarms for this cast
                // to succeed.
                ServerItConfEltSoftStateAlarms serverItConfElt = (ServerItConfEltSoftStateAlarms)actionConfig.CreateServerItConfElt();
                //variable information 
                serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
                serverItConfElt.ServerITReference = actionDto.VariableReference;
                serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
                serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
                serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
                serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
                //Set last sample timestamp
                serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
                //Set parameter
                serverItConfElt.Param = actionDto.Param;
                //Alarm on activation
                serverItConfElt.RaiseAlarmOnStateActivation = actionDto.AlarmOnActivation;
                // Init runs after every field, including RaiseAlarmOnStateActivation, has been
                // set, and before the element is added. Of the mappings here, only the soft-state
                // one calls it.
                serverItConfElt.Init();
                actionConfig.AddServerItCfgElt(serverItConfElt);

                s_logger.Debug(actionConfig);
                // Both return paths give the same variable. For a non-null DTO it is the filled
                // config.
                return actionConfig;
            }
            return actionConfig;
        }

        /// <summary>
        /// Map ActionSoftAlarmThresholdServerITDto to ActionConfigServerItSoftThresholdAlarmsVar
        /// </summary>
        /// <param name="actionDto">ActionSoftAlarmThresholdServerITDto</param>
        /// <returns>ActionConfigServerItSoftThresholdAlarmsVar</returns>
        internal static ActionConfigServerItSoftThresholdAlarmsVar Map(ActionSoftAlarmThresholdServerITDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            ActionConfigServerItSoftThresholdAlarmsVar actionConfig = null;

            if (actionDto != null)
            {
                // The threshold config comes from the soft-alarm factory with a null variant. The
                // cast requires an ActionConfigServerItSoftThresholdAlarmsVar.
                ActionConfigSoftAlarmFactory factory = new ActionConfigSoftAlarmFactory();
                actionConfig = (ActionConfigServerItSoftThresholdAlarmsVar)factory.CreateActionConfig(actionDto.DeviceServiceName, null);
                actionConfig.DeviceId = actionDto.DeviceID;
                actionConfig.SiteId = siteModel.SiteId;
                actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
                actionConfig.DcsIpAddress = siteModel.IpAddress;
                actionConfig.ServerItAddress = serverItIPAddress;
                ServerItConfEltSoftThresholdAlarms serverItConfElt = (ServerItConfEltSoftThresholdAlarms)actionConfig.CreateServerItConfElt();
                //variable information
                serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
                serverItConfElt.ServerITReference = actionDto.VariableReference;
                serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
                serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
                serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
                serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
                //Set last sample timestamp
                serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
                //Set parameter
                serverItConfElt.Param = actionDto.Param;
                // ActivationMode is cast to ThresholdComparatorMode here but to ActivationMode in
                // the differential mapping, so each DTO's numeric values must match its own target
                // enum.
                serverItConfElt.ActivationMode = (Rennetix.ServerItExchange.ThresholdComparatorMode)actionDto.ActivationMode;
                // Hysteresis and ThresholdValue are copied as given. This method applies no range
                // or ordering check between them.
                serverItConfElt.Hysteresis = actionDto.Hysteresis;
                serverItConfElt.ThresholdValue = actionDto.ThresholdValue;
                
                actionConfig.AddServerItCfgElt(serverItConfElt);

                s_logger.Debug(actionConfig);
                return actionConfig;
            }
            return actionConfig;
        }

        /// <summary>
        /// Map ActionSoftAlarmDifferentialServerITDto to ActionConfigServerItSoftDifferentialAlarmsVar
        /// </summary>
        /// <param name="actionDto">ActionSoftAlarmDifferentialServerITDto</param>
        /// <returns>ActionConfigServerItSoftDifferentialAlarmsVar</returns>
        internal static ActionConfigServerItSoftDifferentialAlarmsVar Map(ActionSoftAlarmDifferentialServerITDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            ActionConfigServerItSoftDifferentialAlarmsVar actionConfig = null;

            if (actionDto != null)
            {
                ActionConfigSoftAlarmFactory factory = new ActionConfigSoftAlarmFactory();
                // The differential config also comes from the soft-alarm factory. The cast
                // requires an ActionConfigServerItSoftDifferentialAlarmsVar.
                actionConfig = (ActionConfigServerItSoftDifferentialAlarmsVar)factory.CreateActionConfig(actionDto.DeviceServiceName, null);
                actionConfig.DeviceId = actionDto.DeviceID;
                actionConfig.SiteId = siteModel.SiteId;
                actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
                actionConfig.DcsIpAddress = siteModel.IpAddress;
                actionConfig.ServerItAddress = serverItIPAddress;
                ServerItConfEltSoftDifferentialAlarms serverItConfElt = (ServerItConfEltSoftDifferentialAlarms)actionConfig.CreateServerItConfElt();
                //variable information 
                serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
                serverItConfElt.ServerITReference = actionDto.VariableReference;
                serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
                serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
                serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
                serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
                //Set last sample timestamp
                serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
                //Set parameter
                serverItConfElt.Param = actionDto.Param;
                serverItConfElt.ActivationMode = (Rennetix.ServerItExchange.ActivationMode)actionDto.ActivationMode;
                serverItConfElt.ThresholdValue = actionDto.ThresholdValue;
                // ThresholdExceedType is cast by number into the Rennetix.ServerItExchange enum,
                // like ActivationMode on the line above.
                serverItConfElt.ThresholdExceedType = (Rennetix.ServerItExchange.ThresholdExceedType)actionDto.ThresholdExceedType;

                actionConfig.AddServerItCfgElt(serverItConfElt);

                s_logger.Debug(actionConfig);
                return actionConfig;
            }
            return actionConfig;
        }

        /// <summary>
        /// Map ActionGenericSNMPValueDto to ActionConfigServerItGenericSNMPValue
        /// </summary>
        /// <param name="actionDto">ActionGenericSNMPValueDto</param>
        /// <param name="siteModel">SiteModelBase</param>
        /// <param name="serverItIPAddress">Serveritipaddress</param>
        /// <returns>ActionConfigServerItGenericSNMPValue</returns>
        internal static ActionConfigServerItBase Map(Dto.Action.ServerIt.ActionGenericSNMPValueDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            // Generic SNMP values come from the service factory with a null variant. The config
            // and its element are both cast to their SNMP-value types.
            ActionConfigServerItGenericSNMPValue actionConfig = (ActionConfigServerItGenericSNMPValue)new ActionConfigServiceFactory().CreateActionConfig(actionDto.DeviceServiceName, null);
            actionConfig.DeviceId = actionDto.DeviceID;
            actionConfig.SiteId = siteModel.SiteId;
            actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
            actionConfig.DcsIpAddress = siteModel.IpAddress;
            actionConfig.ServerItAddress = serverItIPAddress;
            IServerItConfEltGenericSNMPValue serverItConfElt = (IServerItConfEltGenericSNMPValue)actionConfig.CreateServerItConfElt();
            //variable information
            serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
            serverItConfElt.ServerITReference = actionDto.VariableReference;
            serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
            serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
            serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
            serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
            //Set last sample timestamp
            serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
            //Set parameter
            serverItConfElt.Param = actionDto.Param;
            //Generic SNMP Value
            serverItConfElt.OID = actionDto.OID;

            actionConfig.AddServerItCfgElt(serverItConfElt);

            s_logger.Debug(actionConfig);
            return actionConfig;
        }

        /// <summary>
        /// Map ActionGenericSNMPAlarmDto to ActionConfigServerItGenericSNMPAlarm
        /// </summary>
        /// <param name="actionDto">ActionGenericSNMPAlarmDto</param>
        /// <param name="siteModel">SiteModelBase</param>
        /// <param name="serverItIPAddress">Serveritipaddress</param>
        /// <returns>ActionConfigServerItGenericSNMPAlarm</returns>
        internal static ActionConfigServerItBase Map(Dto.Action.ServerIt.ActionGenericSNMPAlarmDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            // Generic SNMP alarms come from the soft-alarm factory, not the service factory used
            // for generic SNMP values.
            ActionConfigServerItGenericSNMPAlarm actionConfig = (ActionConfigServerItGenericSNMPAlarm)new ActionConfigSoftAlarmFactory().CreateActionConfig(actionDto.DeviceServiceName, null);
            actionConfig.DeviceId = actionDto.DeviceID;
            actionConfig.SiteId = siteModel.SiteId;
            actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
            actionConfig.DcsIpAddress = siteModel.IpAddress;
            actionConfig.ServerItAddress = serverItIPAddress;
            IServerItConfEltGenericSNMPAlarm serverItConfElt = (IServerItConfEltGenericSNMPAlarm)actionConfig.CreateServerItConfElt();
            //variable information
            serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
            serverItConfElt.ServerITReference = actionDto.VariableReference;
            serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
            serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
            serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
            serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
            //Set last sample timestamp
            serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
            //Set parameter
            serverItConfElt.Param = actionDto.Param;
            //Generic SNMP Alarm
            serverItConfElt.DisableOID = actionDto.DisableOID;
            serverItConfElt.EnableOID = actionDto.EnableOID;
            // AlarmMode is cast by number into SNMPAlarmMode, so the DTO's values must match that
            // enum's numbers.
            serverItConfElt.AlarmMode = (Rennetix.ServerItExchange.SNMPAlarmMode)actionDto.AlarmMode;
            // IsAlarmActive is seeded from the DTO's IsCurrentlyActive, carrying the alarm's
            // present state into the new config.
            serverItConfElt.IsAlarmActive = actionDto.IsCurrentlyActive;

            actionConfig.AddServerItCfgElt(serverItConfElt);

            s_logger.Debug(actionConfig);
            return actionConfig;
        }

        /// <summary>
        /// Map ActionGenericMODBUSValueDto to ActionConfigServerItGenericMODBUSValue
        /// </summary>
        /// <param name="actionDto">ActionGenericMODBUSValueDto</param>
        /// <returns>ActionConfigServerItGenericMODBUSValue</returns>
        internal static ActionConfigServerItBase Map(ActionGenericMODBUSValueDto actionDto, SiteModelBase siteModel, string serverItIPAddress)
        {
            // The factory receives the service name together with the value of
            // actionDto.GetActionType(), unlike the SNMP mappings, which pass null.
            ActionConfigServerItGenericMODBUSValue actionConfig = (ActionConfigServerItGenericMODBUSValue)new ActionConfigServiceFactory().CreateActionConfig(actionDto.DeviceServiceName, actionDto.GetActionType());
            actionConfig.DeviceId = actionDto.DeviceID;
            actionConfig.SiteId = siteModel.SiteId;
            actionConfig.DriverId = GetDriverId(actionDto.DeviceID, siteModel);
            actionConfig.DcsIpAddress = siteModel.IpAddress;
            actionConfig.ServerItAddress = serverItIPAddress;
            IServerItConfEltGenericMODBUSValue serverItConfElt = (IServerItConfEltGenericMODBUSValue)actionConfig.CreateServerItConfElt();
            //variable information
            serverItConfElt.ServiceTypeName = actionDto.DeviceServiceName;
            serverItConfElt.ServerITReference = actionDto.VariableReference; 
            serverItConfElt.ServiceDataType = actionDto.DeviceServiceType;
            serverItConfElt.Index = (ushort)actionDto.DeviceServiceIndex;
            serverItConfElt.TreatBehavior = (eBehavior)actionDto.TreatBehavior;
            serverItConfElt.UnitMultiplier = actionDto.DeviceServiceUnitMultiplier;
            //Set last sample timestamp
            serverItConfElt.LastSampleTimeStamp = actionDto.LastSampleTimeStamp;
            //Set parameter
            serverItConfElt.Param = actionDto.Param;
            //get modbus value parameter
            serverItConfElt.Unit = actionDto.Unit;
            serverItConfElt.ServiceLabel = actionDto.ServiceLabel;
            // FunctionCode, StartAddress and Len are copied unchanged. This method does not check
            // them against each other.
            serverItConfElt.FunctionCode = actionDto.FunctionCode;
            serverItConfElt.StartAddress = actionDto.StartAddress;
            serverItConfElt.Len = actionDto.Len;
            // DataType is cast by number into Rennetix.ServerItExchange.DataType.
            serverItConfElt.DataType = (Rennetix.ServerItExchange.DataType)actionDto.DataType;

            actionConfig.AddServerItCfgElt(serverItConfElt);
            
            s_logger.Debug(actionConfig);
            return actionConfig;
        }

        /// <summary>
        /// Map IEnumerable of TaskDto to List (TaskConfig)
        /// </summary>
        /// <param name="tasks">IEnumerable of TaskDto</param>
        /// <returns>List (TaskConfig)</returns>
        internal static List<Rennetix.ScheduleWCFSidesItf.TaskConfig> Map(IEnumerable<TaskDto> tasks, ClientDto clientDto, SiteModelBase siteModelBase, string clientIPAddress)
        {
            List<Rennetix.ScheduleWCFSidesItf.TaskConfig> taskConfigs = new List<Rennetix.ScheduleWCFSidesItf.TaskConfig>();
            // The shared cache is cleared first, so driver ids are fetched again for each batch
            // and then reused by every task in it. Ten tasks on one device cost one configuration
            // lookup, as long as that lookup returns a driver id.
            _deviceIdAndDriverId.Clear();

            foreach (TaskDto taskDto in tasks)
            {
                // C# evaluates arguments from left to right, so each trigger is mapped before its
                // action. A TaskConfig is added for every TaskDto with whatever the two mappings
                // returned, null included.
                taskConfigs.Add(new Rennetix.ScheduleWCFSidesItf.TaskConfig(Map(taskDto.Trigger), Map(taskDto.Action, clientDto, siteModelBase, clientIPAddress)));
            }
            
            // The list follows the enumeration order of tasks.
            return taskConfigs;
        }

        /// <summary>
        /// Map IEnumerable of TaskStatistic to IList of TaskStatisticDto
        /// </summary>
        /// <param name="tasksStats">IEnumerable of TaskStatistic</param>
        /// <returns>IList of TaskStatisticDto</returns>
        internal static IList<TaskStatisticDto> Map(IEnumerable<Rennetix.ScheduleWCFSidesItf.TaskStatistic> tasksStats)
        {
            IList<Dto.TaskStatisticDto> taskStatisticDtos = new List<TaskStatisticDto>();

            foreach (Rennetix.ScheduleWCFSidesItf.TaskStatistic taskStat in tasksStats)
            {
                // Each statistic becomes one TaskStatisticDto, in input order. Every field is
                // copied by name without conversion.
                taskStatisticDtos.Add(new Dto.TaskStatisticDto()
                {
                    IsActivated                    = taskStat.IsActivated,
                    TaskAgainInTreatmentOccurency  = taskStat.TaskAgainInTreatmentOccurency,
                    NbOccurency                    = taskStat.NbOccurency,
                    AvgTimeWaitedForCompleteExecution   = taskStat.AvgTimeWaitedForCompleteExecution,
                    LastTimeWaitedForCompleteExecution  = taskStat.LastTimeWaitedForCompleteExecution,
                    MaxTimeWaitedForCompleteExecution = taskStat.MaxTimeWaitedForCompleteExecution,
                    MinTimeWaitedForCompleteExecution = taskStat.MinTimeWaitedForCompleteExecution,
                    TaskInfo                       = taskStat.TaskInfo
                });
            }
            return taskStatisticDtos;
        }

        /// <summary>
        /// Map device and protocol types to config type name
        /// </summary>
        /// <param name="deviceType">Device Type</param>
        /// <param name="protocolType">Protocol Type</param>
        /// <returns>Device Config Type Name</returns>
        public static string MapToDeviceConfigTypeName(string deviceType, DeviceProtocolType protocolType)
        {
            // The enum is formatted by its name, so "Sensor" with DeviceProtocolType.None gives
            // "Sensor_None". MapToDeviceDtoType and MapToDeviceDtoProtocolType split that text
            // again.
            return String.Format("{0}_{1}", deviceType, protocolType);
        }
        
        /// <summary>
        /// Device type name to Device type
        /// </summary>
        /// <param name="deviceProtocolType">deviceProtocolType</param>
        /// <returns>DeviceType</returns>
        public static string MapToDeviceType(string deviceProtocolType)
        {
            string deviceType = string.Empty;
            // The text must contain an underscore. Without one, IndexOf returns -1 and Substring
            // throws ArgumentOutOfRangeException. MapToDeviceDtoType instead returns the whole
            // text in that case. "Sensor_None" gives "Sensor".
            deviceType = deviceProtocolType.Substring(0, deviceProtocolType.IndexOf("_"));
            return deviceType;
        }

        /// <summary>
        /// Map Service to Dto
        /// </summary>
        /// <param name="serviceDef">service definitions</param>
        /// <returns>ServiceDto</returns>
        public static ServiceDto MapToServiceDto(Rennetix.DCSDataAccessLayer.Model.ServiceDefinition serviceDef)
        {
            // Category, DefaultUnit, Description, Name, Nature and Type are copied one to one from
            // the service definition.
            ServiceDto serviceDto = new ServiceDto();
            serviceDto.Category = serviceDef.Category;
            serviceDto.DefaultUnit = serviceDef.DefaultUnit;
            serviceDto.Description = serviceDef.Description;
            serviceDto.Name = serviceDef.Name;
            serviceDto.Nature = serviceDef.Nature;
            serviceDto.Type = serviceDef.Type;
            return serviceDto;
        }

        /// <summary>
        /// Map AlarmDefinition to AlarmDefinitionDto
        /// </summary>
        /// <param name="alarmDef">alarm definition</param>
        /// <returns>AlarmDefinitionDto</returns>
        public static AlarmDefinitionDto MapToAlarmDefinitionDto(Rennetix.ScheduleDataAccessLayer.Model.AlarmDefinition alarmDef)
        {
            AlarmDefinitionDto alarmDefinitionDto = new AlarmDefinitionDto 
            {
                ActionConfigName = alarmDef.Name
            };
            // Each service of the alarm definition becomes a ServiceDto with only Type set, taken
            // from the service's Name. Its other members keep their defaults.
            alarmDefinitionDto.Services = alarmDef.Services.Select(s => new ServiceDto {Type = s.Name}).ToList();
            return alarmDefinitionDto;
        }

        /// <summary>
        /// Map DeviceType to DeviceDtoType
        /// </summary>
        /// <param name="typeName">type name</param>
        /// <returns>DeviceType</returns>
        public static string MapToDeviceDtoType(string typeName)
        {
            // This returns the text before the first underscore, or the whole name when there is
            // none. "A_B_None" gives "A".
            return typeName.Split('_').First();
        }

        /// <summary>
        /// Map DeviceType to GenericDeviceInfoDto
        /// </summary>
        /// <param name="devDef">device type name</param>
        /// <returns>GenericDeviceInfoDto</returns>
        public static GenericDeviceInfoDto MapToGenericDeviceInfoDto(Rennetix.DCSDataAccessLayer.Model.DeviceType devDef)
        {
            // Each device definition becomes one per-protocol entry, with the Dev-prefixed members
            // renamed. DeviceDefinitions must be non-null, because Select throws
            // ArgumentNullException on null. A missing DeviceAlarms or DeviceStates wrapper gives
            // a null list rather than an empty one, and the inner lists are read from inside those
            // wrappers.
            GenericDeviceInfoDto deviceDef = new GenericDeviceInfoDto
            {
                ManufacturerInfo = devDef.ManufacturerInfo,
                DeviceType = devDef.Name,
                DetailsPerProtocol = devDef.DeviceDefinitions.Select(e => new GenericDeviceInfoPerProtocolDto 
                    {
                        AssemblyPath = e.DevAssemblyPath,
                        Class = e.DevClass,
                        ServicesDescriptionFile = e.DevServicesDescriptionFile,
                        Type = e.DevType
                    }).ToList(),
                SupportedAlarms = devDef.DeviceAlarms == null ? null : devDef.DeviceAlarms.DeviceAlarms.Select(d => new DeviceAlarmInfoDto
                {
                    DeviceAlarmID = d.DeviceAlarmID,
                    AlarmID = d.AlarmID
                }).ToList(),
                SupportedStates = devDef.DeviceStates == null ? null : devDef.DeviceStates.DeviceStates.Select(d => new DeviceStateInfoDto
                {
                    DeviceStateID = d.DeviceStateID,
                    StateID = d.StateID
                }).ToList()     
            };
            return deviceDef;
        }

        /// <summary>
        /// Map CfgSectionDescription to CfgSectionDto
        /// </summary>
        /// <param name="cfgSection">cfg section</param>
        /// <returns>CfgSectionDto</returns>
        public static CfgSectionDto MapToCfgSectionDto(Rennetix.DCSDataAccessLayer.Model.CfgSectionDescription cfgSection)
        {
            CfgSectionDto cfgSectionDto = new CfgSectionDto();
            cfgSectionDto.Name = cfgSection.Name;
            // The section's Type becomes ServiceType on the DTO.
            cfgSectionDto.ServiceType = cfgSection.Type;
            return cfgSectionDto;
        }

        /// <summary>
        /// Map CfgTask to CfgTaskDto
        /// </summary>
        /// <param name="cfgTask">cfg task</param>
        /// <returns>CfgTaskDto</returns>
        public static CfgTaskDto MapToCfgTaskDto(Rennetix.DCSDataAccessLayer.Model.CfgTask cfgTask)
        {
            CfgTaskDto cfgTaskDto = new CfgTaskDto();
            // Type, Mode and Sequence are copied unchanged.
            cfgTaskDto.Type = cfgTask.Type;
            cfgTaskDto.Mode = cfgTask.Mode;
            cfgTaskDto.Sequence = cfgTask.Sequence;
            return cfgTaskDto;
        }

        #region Private methods
        /// <summary>
        /// Get driver id from a device id and a site.
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="site">site information</param>
        /// <returns>driver id</returns>
        static string GetDriverId(string deviceId, SiteModelBase site)
        {
            // string.Empty is the result for an id that IsNullOrEmpty reports as empty. No lookup
            // is made in that case.
            string driverId = string.Empty;
            if (!deviceId.IsNullOrEmpty())
            {
                // A cache miss triggers a configuration service lookup. Entries live until the
                // next task batch clears the dictionary.
                if (!_deviceIdAndDriverId.ContainsKey(deviceId))
                {
                    // A device that is not found, or a failed call, gives null. Both cases are
                    // logged inside GetDevice.
                    var device = GetDevice(deviceId, site);
                    // The id is reached through the device's DCSConfig and its DriverConfig,
                    // chained with Maybe, and finally through GetDriverId on the driver config.
                    driverId = device.Maybe(dev => dev.DCSConfig).Maybe(dcs => dcs.DriverConfig).Maybe(driver => driver.GetDriverId());
                    // Only a non-empty id is cached. A device with no driver id is therefore
                    // looked up again on its next use.
                    if (!driverId.IsNullOrEmpty())
                    {
                        // TryAdd does not throw when another thread has already added the same
                        // device; the value stored first stays.
                        _deviceIdAndDriverId.TryAdd(deviceId, driverId);
                    }
                }
                else
                {
                    // On a cache hit, the id stored earlier in this batch is reused without
                    // contacting the service.
                    driverId = _deviceIdAndDriverId[deviceId];
                }
            }
            return driverId;
        }

        /// <summary>
        /// Get device from a device id for a given site.
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="site">site information</param>
        /// <returns>device</returns>
        static DeviceModelBase GetDevice(string deviceId, SiteModelBase site)
        {
            DeviceModelBase device = null;
            try
            {
                // A new client is opened for each lookup on Environment.API_CONFIG_END_POINT. The
                // using block disposes it when the browse returns or throws.
                using (var wcfClient = new Rennetix.ConfigClient.Client(Environment.API_CONFIG_END_POINT))
                {
                    // The browse request carries both the device id and the site's SiteId.
                    IList<Rennetix.Base.Model.ModelBase> devices = wcfClient.Contract.BrowseElt(new Rennetix.ConfigBothSidesItf.BrowseElt.BrowseEltDevice() { DeviceId = deviceId, SiteId = site.SiteId });
                    // The first element is used. An empty list, or a first element that is not a
                    // DeviceModelBase, leaves device null.
                    device = devices.FirstOrDefault() as DeviceModelBase;
                }
            }
            catch (Exception ex)
            {
                // Any exception from opening the client or browsing is logged and not rethrown, so
                // callers see null instead of an exception.
                s_logger.Error(ex);
            }

            if (device != null)
            {
                s_logger.DebugFormat("Device={0}", device);
            }
            else
            {
                // A miss is logged with the device id. After a caught exception, this error
                // follows the exception already logged.
                s_logger.ErrorFormat("Unable to find the device::DeviceID={0}", deviceId);
            }

            return device;
        }
        #endregion
    }
}
