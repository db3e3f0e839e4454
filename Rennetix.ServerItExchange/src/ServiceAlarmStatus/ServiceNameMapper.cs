/*
 * Maps alarm service names, alarm log types and alarm causes to event names, property names and
 * alarm-name services, using lookup tables that the static constructor builds once.
 * FindServiceName turns an AlarmLogType into a status-frame name, and FindAlarmEventName turns
 * that frame name into a dotted event name such as "alarm.analog". FindServiceDetailMapper and
 * PropertyName do not use exact keys: they scan an ordered list for the first detail key that
 * appears anywhere in the given name, ignoring case. The nested Service class turns numeric
 * service ids into names, loading them from a JSON file the first time it is used.
 */
using System.Collections.Generic;
using log4net;
using Ixvetia.Framework.Extension;
using Ixvetia.Framework.MQTT;
using Rennetix.Services;
using System.Linq;

namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    /// <summary>
    /// Every table is filled by the static constructor before any member runs, and nothing in this
    /// class writes to the private tables after that.
    /// </summary>
    static class ServiceNameMapper
    {
        /// <summary>
        /// These frame names are the keys of _serviceNameToAlarmEventName and the values returned
        /// through _alarmLogTypeToServiceName, so renaming one changes both lookups.
        /// </summary>
        internal const string CurrentProtectionAlarm = "IBooleanAlarmCurrentStatusFrame";
        internal const string CurrentAnalogAlarm = "IAnalogAlarmCurrentStatusFrame";
        internal const string CurrentCombinationAlarm = "ICombinationAlarmCurrentStatusFrame";
        internal const string CurrentInrushAlarm = "IInrushAlarmCurrentStatusFrame";
        internal const string CurrentLogicalAlarm = "ILogicalAlarmCurrentStatusFrame";
        internal const string CurrentQualityAlarm = "IEN50160AlarmCurrentStatusFrame";
        internal const string CurrentSystemAlarm = "ISystemAlarmCurrentStatusFrame";
        internal const string CurrentQualityEvent = "IEN50160EventsInProgressFrame";
        internal const string CurrentInrushEvent = "IInrushEventsInProgressFrame";
        internal const string CurrentCustomAlarm = "IALMTransformerTemperatureStatusFrame";
        internal const string CurrentIsomAlarm = "IALMIsomCurrentStatusFrame";
        internal const string CurrentRCMAlarm = "IALMRCMCurrentStatusFrame";
        internal const string LogEvents = "IEN50160Events";
        internal const string LogAlarms = "IAlarmLogs";

        /// <summary>
        /// This is the fallback that FindServiceName returns for an unmapped log type, and it maps
        /// to "alarm.unknown".
        /// </summary>
        internal const string UnknownAlarmService = "IUknkowAlarmService";
        /// <summary>
        /// Several of the detail keys below share the same text, for example every *StartupDelay
        /// constant is "AlarmStartupDelay". They all resolve to the single analog entry in
        /// _serviceDetails and give "startupDelay".
        /// </summary>
        internal const string IAnalogAlarmVarServiceId = "AlarmVarServiceId";
        internal const string IAnalogAlarmVarIndex = "AlarmVarIndex";
        internal const string IAnalogAlarmVarType = "AlarmVarType";
        internal const string IAnalogAlarmStartupDelay = "AlarmStartupDelay";
        internal const string IAnalogAlarmDropoutDelay = "AlarmDropoutDelay";
        internal const string IAnalogAlarmHysteresis = "AlarmHysteresis";
        internal const string IAnalogAlarmThreshold = "AlarmThreshold";
        internal const string IAnalogAlarmMinMax = "AlarmMinMax";
        internal const string ICombiAlarm1 = "Alarm1";
        internal const string ICombiAlarm2 = "Alarm2";
        internal const string ICombiAlarmSrc = "AlarmSrc";
        internal const string IInrushAlarmLoad = "AlarmLoad";
        internal const string IInrushAlarmStartupDelay = "AlarmStartupDelay";
        internal const string IInrushAlarmDropoutDelay = "AlarmDropoutDelay";
        internal const string ILogicalAlarmInput = "AlarmInput";
        internal const string ILogicalAlarmStartupDelay = "AlarmStartupDelay";
        internal const string ILogicalAlarmDropoutDelay = "AlarmDropoutDelay";
        internal const string IEN50160AlarmEventType = "..";
        internal const string IEN50160AlarmStartupDelay = "AlarmStartupDelay";
        internal const string IEN50160AlarmDropoutDelay = "AlarmDropoutDelay";
        internal const string ISystemAlarmStartUpDelay = "AlarmStartupDelay";
        internal const string ISystemAlarmDropoutDelay = "AlarmDropoutDelay";
        internal const string ISystemAlarmSpeData1 = "ISystemAlarmSpeData1";
        internal const string ISystemAlarmSpeData5 = "ISystemAlarmSpeData5";
        internal const string ISystemAlarmSpeData6 = "ISystemAlarmSpeData6";
        internal const string ISystemAlarmSpeData7 = "ISystemAlarmSpeData7";
        internal const string ISystemAlarmSpeData8 = "ISystemAlarmSpeData8";
        internal const string IEn50160EventDeviceLine = "EventDeviceLine";
        internal const string IEn50160EventLineMask = "EventLineMask";
        internal const string IEn50160EventStartMask = "EventStartMask";
        internal const string IEn50160EventEndMask = "EventEndMask";
        internal const string IEn50160EventTrigRatio = "EventTrigRatio";
        internal const string IEn50160EventRetTrigRatio = "EventRetTrigRatio";
        internal const string IEn50160EventBitWeightVU = "EventBitWeightVU";
        internal const string IEn50160EventBitWeightI1 = "EventBitWeightI1";
        internal const string IEn50160EventBitWeightI2 = "EventBitWeightI2";
        internal const string IEn50160EventBitWeightI3 = "EventBitWeightI3";
        internal const string IEn50160EventBitWeightIn = "EventBitWeightIn";
        internal const string IEn50160EventV1Ref = "EventV1Ref";
        internal const string IEn50160EventV2Ref = "EventV2Ref";
        internal const string IEn50160EventV3Ref = "EventV3Ref";
        internal const string IEn50160EventU12Ref = "EventU12Ref";
        internal const string IEn50160EventU23Ref = "EventU23Ref";
        internal const string IEn50160EventU31Ref = "EventU31Ref";
        internal const string IEn50160EventI1Ref = "EventI1Ref";
        internal const string IEn50160EventI2Ref = "EventI2Ref";
        internal const string IEn50160EventI3Ref = "EventI3Ref";
        internal const string IEn50160EventInRef = "EventInRef";
        internal const string IEn50160EventV1MinMax = "EventV1MinMax";
        internal const string IEn50160EventV2MinMax = "EventV2MinMax";
        internal const string IEn50160EventV3MinMax = "EventV3MinMax";
        internal const string IEn50160EventU12MinMax = "EventU12MinMax";
        internal const string IEn50160EventU23MinMax = "EventU23MinMax";
        internal const string IEn50160EventU31MinMax = "EventU31MinMax";
        internal const string IEn50160EventI1MinMax = "EventI1MinMax";
        internal const string IEn50160EventI2MinMax = "EventI2MinMax";
        internal const string IEn50160EventI3MinMax = "EventI3MinMax";
        internal const string IEn50160EventInMinMax = "EventInMinMax";
        internal const string IIsomAlarmStartupDelay = "AlarmStartupDelay";
        internal const string IIsomAlarmDropoutDelay = "AlarmDropoutDelay";
        internal const string IIsomAlarmSpeData1 = "IIsomAlarmSpeData1";
        internal const string IIsomAlarmSpeData5 = "IIsomAlarmSpeData5";
        internal const string IIsomAlarmSpeData6 = "IIsomAlarmSpeData6";
        internal const string IIsomAlarmSpeData7 = "IIsomAlarmSpeData7";
        internal const string IIsomAlarmSpeData8 = "IIsomAlarmSpeData8";
        /// <summary>
        /// These are the values of _causeToAlarmNameService, which FindAlarmNameService returns.
        /// </summary>
        internal const string IAnalogAlarmNameService = "IAnalogAlarmName";
        internal const string ILogicalAlarmNameService = "ILogicalAlarmName";
        internal const string ICombiAlarmNameService = "ICombiAlarmName";
        internal const string IProtectionAlarmNameService = "IBooleanAlarmName";
        internal const string ICustomAlarmNameService = "IStgCustomAlarmName";

        /// <summary>
        /// The order of this list matters, because FindServiceDetailMapper takes the first entry
        /// whose key is a substring of the name. If a name contains two keys, the entry listed
        /// earlier wins.
        /// </summary>
        private static List<ServiceDetailMapper> _serviceDetails;
        /// <summary>
        /// Status-frame name to event name. The default string comparer makes this an exact,
        /// case-sensitive lookup, unlike the substring matching used for details.
        /// </summary>
        private static Dictionary<string, string> _serviceNameToAlarmEventName;
        /// <summary>
        /// Lowercase cause word to alarm-name service. The keys must match exactly, including case.
        /// </summary>
        private static Dictionary<string, string> _causeToAlarmNameService;
        /// <summary>
        /// More than one log type can map to the same frame name.
        /// </summary>
        private static Dictionary<AlarmLogType, string> _alarmLogTypeToServiceName;

        /// <summary>
        /// Passes string.Empty as the fallback for GetValue, so callers get an empty string rather
        /// than a frame-specific name when the frame is not mapped.
        /// </summary>
        public static string FindAlarmEventName(string serviceName) => _serviceNameToAlarmEventName.GetValue(serviceName, string.Empty);

        /// <summary>
        /// Extension form, so a caller can write frameName.AlarmEventName().
        /// </summary>
        public static string AlarmEventName(this string serviceName) => FindAlarmEventName(serviceName);

        /// <summary>
        /// Every table below is built with collection initializers, which call Add. A duplicate key
        /// therefore throws while the type initializes, and after that every member of the class
        /// fails with TypeInitializationException.
        /// </summary>
        static ServiceNameMapper()
        {
            // On the EN50160 entries, the third argument names a bit-weight key: all voltage
            // references share the VU weight, and each current has its own. The system-alarm
            // SpeData entries have "" as their property name, so PropertyName returns an empty
            // string for them, not null.
            _serviceDetails = new List<ServiceDetailMapper>
            {
                new ServiceDetailMapper(IAnalogAlarmVarServiceId, "serviceId"),
                new ServiceDetailMapper(IAnalogAlarmVarIndex, "varIndex"),
                new ServiceDetailMapper(IAnalogAlarmVarType, "varType"),
                new ServiceDetailMapper(IAnalogAlarmStartupDelay, "startupDelay"),
                new ServiceDetailMapper(IAnalogAlarmDropoutDelay, "dropoutDelay"),
                new ServiceDetailMapper(IAnalogAlarmHysteresis, "hysteresis"),
                new ServiceDetailMapper(IAnalogAlarmThreshold, "threshold"),
                new ServiceDetailMapper(IAnalogAlarmMinMax, "minMax"),
                new ServiceDetailMapper(ICombiAlarm1, "alarm1"),
                new ServiceDetailMapper(ICombiAlarm2, "alarm2"),
                new ServiceDetailMapper(ICombiAlarmSrc, "alarmSrc"),
                new ServiceDetailMapper(IInrushAlarmLoad, "load"),
                new ServiceDetailMapper(ILogicalAlarmInput, "input"),
                new ServiceDetailMapper(IEn50160EventDeviceLine, "netLoad"),
                new ServiceDetailMapper(IEn50160EventLineMask, "lineMask"),
                new ServiceDetailMapper(IEn50160EventStartMask, "startMask"),
                new ServiceDetailMapper(IEn50160EventEndMask, "endMask"),
                new ServiceDetailMapper(IEn50160EventTrigRatio, "trigRatio"),
                new ServiceDetailMapper(IEn50160EventRetTrigRatio, "retTrigRatio"),
                new ServiceDetailMapper(IEn50160EventV1Ref, "v1Ref", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventV2Ref, "v2Ref", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventV3Ref, "v3Ref", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventU12Ref, "u12Ref", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventU23Ref, "u23Ref", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventU31Ref, "u31Ref", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventI1Ref, "i1Ref", IEn50160EventBitWeightI1),
                new ServiceDetailMapper(IEn50160EventI2Ref, "i2Ref", IEn50160EventBitWeightI2),
                new ServiceDetailMapper(IEn50160EventI3Ref, "i3Ref", IEn50160EventBitWeightI3),
                new ServiceDetailMapper(IEn50160EventInRef, "inRef", IEn50160EventBitWeightIn),
                new ServiceDetailMapper(IEn50160EventV1MinMax, "v1MinMax", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventV2MinMax, "v2MinMax", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventV3MinMax, "v3MinMax", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventU12MinMax, "u12MinMax", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventU23MinMax, "u23MinMax", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventU31MinMax, "u31MinMax", IEn50160EventBitWeightVU),
                new ServiceDetailMapper(IEn50160EventI1MinMax, "i1MinMax", IEn50160EventBitWeightI1),
                new ServiceDetailMapper(IEn50160EventI2MinMax, "i2MinMax", IEn50160EventBitWeightI2),
                new ServiceDetailMapper(IEn50160EventI3MinMax, "i3MinMax", IEn50160EventBitWeightI3),
                new ServiceDetailMapper(IEn50160EventInMinMax, "inMinMax", IEn50160EventBitWeightIn),
                new ServiceDetailMapper(ISystemAlarmSpeData1, ""),
                new ServiceDetailMapper(ISystemAlarmSpeData5, ""),
                new ServiceDetailMapper(ISystemAlarmSpeData6, ""),
                new ServiceDetailMapper(ISystemAlarmSpeData7, ""),
                new ServiceDetailMapper(ISystemAlarmSpeData8, ""),
                new ServiceDetailMapper(IIsomAlarmSpeData1, "alarmCauseCode"),
                new ServiceDetailMapper(IIsomAlarmSpeData5, "manuTestFlag"),
                new ServiceDetailMapper(IIsomAlarmSpeData6, ""),
                new ServiceDetailMapper(IIsomAlarmSpeData7, Details.Rfmin),
                new ServiceDetailMapper(IIsomAlarmSpeData8, Details.IsomAlarmIdsMax)
            };

            // Keys are exact frame names. A name carrying a prefix or suffix will not match here,
            // even when it would match in _serviceDetails.
            _serviceNameToAlarmEventName = new Dictionary<string, string>
            {
                { ServiceNameMapper.UnknownAlarmService, "alarm.unknown" },
                { ServiceNameMapper.CurrentAnalogAlarm, "alarm.analog" },
                { ServiceNameMapper.CurrentCombinationAlarm, "alarm.combination" },
                { ServiceNameMapper.CurrentInrushAlarm, "alarm.inrush" },
                { ServiceNameMapper.CurrentLogicalAlarm, "alarm.logical" },
                { ServiceNameMapper.CurrentQualityAlarm, "alarm.quality" },
                { ServiceNameMapper.CurrentSystemAlarm, "alarm.system" },
                { ServiceNameMapper.CurrentProtectionAlarm, "alarm.protection" },
                { ServiceNameMapper.CurrentQualityEvent, "event.quality"},
                { ServiceNameMapper.CurrentInrushEvent, "event.inrush" },
                { ServiceNameMapper.CurrentCustomAlarm, "alarm.custom" },
                { ServiceNameMapper.CurrentIsomAlarm, "alarm.isom" },
                { ServiceNameMapper.CurrentRCMAlarm, "alarm.rcm" }
            };

            // Only these five cause words resolve; "Analog" with a capital letter is a different
            // key.
            _causeToAlarmNameService = new Dictionary<string, string>
            {
                { "analog", IAnalogAlarmNameService },
                { "combination", ICombiAlarmNameService },
                { "logical", ILogicalAlarmNameService },
                { "protection", IProtectionAlarmNameService },
                { "custom", ICustomAlarmNameService }
            };

            // For example, AlarmIsaAMin and AlarmIsaFMax both give CurrentAnalogAlarm, and
            // AlarmIsaRcmRf shares CurrentRCMAlarm with AlarmIsaRCM.
            _alarmLogTypeToServiceName = new Dictionary<AlarmLogType, string>
            {
                { AlarmLogType.AlarmIsaUnknow, UnknownAlarmService },
                { AlarmLogType.AlarmIsaAMin, CurrentAnalogAlarm },
                { AlarmLogType.AlarmIsaAMax, CurrentAnalogAlarm },
                { AlarmLogType.AlarmIsaVMin, CurrentAnalogAlarm },
                { AlarmLogType.AlarmIsaVMax, CurrentAnalogAlarm },
                { AlarmLogType.AlarmIsaFMin, CurrentAnalogAlarm },
                { AlarmLogType.AlarmIsaFMax, CurrentAnalogAlarm },
                { AlarmLogType.AlarmIsaLogical, CurrentLogicalAlarm },
                { AlarmLogType.AlarmIsaTotV, CurrentCombinationAlarm },
                { AlarmLogType.AlarmIsaTotA, CurrentCombinationAlarm },
                { AlarmLogType.AlarmIsaN50160Event, CurrentQualityEvent },
                { AlarmLogType.AlarmIsaStartup, CurrentInrushAlarm },
                { AlarmLogType.AlarmIsaHardware, CurrentSystemAlarm },
                { AlarmLogType.AlarmIsaThrust, CurrentProtectionAlarm },
                { AlarmLogType.AlarmIsaOverload, CurrentProtectionAlarm },
                { AlarmLogType.AlarmIsaTransformerTemperature, CurrentCustomAlarm },
                { AlarmLogType.AlarmIsaIsom, CurrentIsomAlarm },
                { AlarmLogType.AlarmIsaRCM, CurrentRCMAlarm },
                { AlarmLogType.AlarmIsaRcmRf, CurrentRCMAlarm }
            };
        }

        /// <summary>
        /// Holds one id/name pair read from service-name-mapping.json; the shared List holds all of
        /// them.
        /// </summary>
        internal class Service
        {
            /// <summary>
            /// This is a public static field assigned in the static constructor, and
            /// ConvertServiceIdToServiceName reads it on every call.
            /// </summary>
            public static IReadOnlyList<Service> List;

            public Service(string id, string name)
            {
                // Convert.ToInt32 turns a null id into 0 and throws on text that is not numeric or
                // is out of range. Inside the static constructor, such an exception makes Service
                // unusable.
                Id = System.Convert.ToInt32(id);
                Name = name;
            }

            public int Id { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Runs the first time Service is touched, for example through
            /// ConvertServiceIdToServiceName, so the file is read once per process and any read or
            /// parse failure surfaces at that first call.
            /// </summary>
            static Service()
            {
                var mapping = JsonSerializer.DeserializeFile<ServiceNameMapping>("service-name-mapping.json");
                // Only IdToName is turned into Service entries, so the order of List follows that
                // dictionary's enumeration. If the file has no IdToName, the property stays null
                // and Select throws.
                List = mapping.IdToName.Select(item => new Service(item.Key, item.Value)).ToList();
            }

            internal class ServiceNameMapping
            {
                public Dictionary<string, string> IdToName { get; set; }

                public Dictionary<string, string> NameToId { get; set; }
            }
        }

        /// <summary>
        /// Returns null when no detail key occurs in the name. For "Quality.EventI2Ref", no earlier
        /// key is a substring, so the entry found is "EventI2Ref", with property "i2Ref" and weight
        /// key EventBitWeightI2. A null serviceName fails inside CheckServiceName.
        /// </summary>
        public static ServiceDetailMapper FindServiceDetailMapper(string serviceName) => _serviceDetails.FirstOrDefault(item => CheckServiceName(serviceName, item.ServiceName));

        /// <summary>
        /// Both strings are lowercased before Contains, so "ICombination.ALARM2" contains "alarm2"
        /// and matches ICombiAlarm2. A full name that is null throws NullReferenceException.
        /// </summary>
        public static bool CheckServiceName(string fullServiceName, string partialServiceName) => fullServiceName.ToLowerInvariant().Contains(partialServiceName.ToLowerInvariant());

        public static string PropertyName(this string serviceName)
        {
            var details = FindServiceDetailMapper(serviceName);
            // The null-conditional operator gives null when nothing matched. The property is read
            // under its spelling PropetyName.
            return details?.PropetyName;
        }

        /// <summary>
        /// Unlike FindAlarmEventName, this call gives GetValue no fallback value.
        /// </summary>
        internal static string FindAlarmNameService(string cause) => _causeToAlarmNameService.GetValue(cause);

        /// <summary>
        /// Unmapped log types fall back to UnknownAlarmService. Split('.').Last() keeps the text
        /// after the last dot, and since none of the mapped frame names contain a dot, each one
        /// comes back whole. For example, AlarmIsaVMax gives "IAnalogAlarmCurrentStatusFrame".
        /// </summary>
        public static string FindServiceName(AlarmLogType alarmType) => _alarmLogTypeToServiceName.GetValue(alarmType, ServiceNameMapper.UnknownAlarmService).Split('.').Last();

        /// <summary>
        /// Compares the text form of each Id with value, so "7" finds Id 7 but "07" does not. When
        /// nothing matches, value is returned unchanged rather than null.
        /// </summary>
        public static string ConvertServiceIdToServiceName(string value) => Service.List.FirstOrDefault(item => item.Id.ToString() == value)?.Name ?? value;

        /// <summary>
        /// Holds detail property names. Rfmin and IsomAlarmIdsMax are used as property names for
        /// the ISOM SpeData7 and SpeData8 entries in _serviceDetails.
        /// </summary>
        internal class Details
        {
            internal const string ServiceId = "serviceId";
            internal const string LineNumber = "lineI";
            internal const string MailError = "mailError";
            internal const string NumberSlavesNotResponding = "nbSlavesNotResponding";
            internal const string NumberModbusConflicts = "nbModbusConflicts";
            internal const string SerialNumberError = "serialNumberError";
            internal const string MacAddressError = "macAddressError";
            internal const string NetworkIDError = "networkIDError";
            internal const string FirstSlaveToUpgrade = "firstSlaveToUpgrade";
            internal const string BatteryVoltage = "rtcBattVoltage";
            internal const string FtpErrorFlags = "ftpErrorFlags";
            internal const string VNetOutOfRange = "networkVoltageOutOfSpecificRange";
            internal const string IsomSystemTemperatureLevel = "isomSystemTemperatureTooHigh";
            internal const string DxxCommunicationLoss = "dxxCommunicationLoss";
            internal const string IsomInjectedCurrentOutOfRange = "isomInjectedCurrentOutOfRange";
            internal const string Rfmin = "rfMin";
            internal const string ManualTest = "manuTest";
            internal const string IsomAlarmIdsMax = "isomAlarmIdsMax";
            internal const string InsulationAlarmType = "alarmType";
            internal const string IsomSystem = "isomSystemActive";
            internal const string IsomSystemErrorFlags = "isomSystemErrorFlags";
            internal const string IsomSystemErrorValue = "isomSystemErrorValue";
            internal const string IsomRfAlarm1 = "isomRfAlarm1";
            internal const string IsomRfAlarm2 = "isomRfAlarm2";
        }
    }
}
