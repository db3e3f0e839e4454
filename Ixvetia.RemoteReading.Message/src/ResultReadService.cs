/*
 * Carries the result of reading service values from one device: a device identifier and a
 * dictionary from service key to CValue, sent as a data contract. The dictionary is typed by
 * CValue, so the KnownType attribute names GetKnownTypesForService. The DataContractSerializer
 * calls that static method to learn which other runtime types it may meet in the message. An
 * instance of a type missing from that list cannot be written or read back. Accept hands the
 * message to a device-service result visitor by double dispatch. ToString builds a log line from
 * the base description, the device and each key/value pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Rennetix.Protocol;
using Rennetix.Services;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.RemoteReading.Dto;

namespace Ixvetia.RemoteReading.Message
{
    /// <summary>
    /// Result message of the request to read the services
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypesForService")]
    public class ResultReadService : ResultMessage
    {
        #region OVERRIDE
        /// <summary>
        /// Constructor. Allocates services dictionary.
        /// </summary>
        public ResultReadService()
        {
            // Gives a new instance an empty, writable dictionary, so callers can add entries
            // straight away. The DataContractSerializer does not run this constructor when it
            // reads a message. After deserialization, ServicesValue holds whatever the payload
            // carried and is null if that member is absent, so code handling a received instance
            // cannot count on this allocation.
            ServicesValue = new Dictionary<string, CValue>();
        }
        #endregion OVERRIDE
        #region MEMBERS
        /// <summary>
        /// Device identifier
        /// </summary>
        [DataMember]
        public string DeviceID { get; set; }

        /// <summary>
        /// Values of the services, indexed by service key
        /// </summary>
        [DataMember]
        public IDictionary<string, CValue> ServicesValue { get; set; }
        #endregion MEMBERS
        #region OVERRIDE
        /// <summary>
        /// Returns a description of the result
        /// </summary>
        /// <returns>description of the result</returns>
        public override string ToString()
        {
            // Produces the base description, then "::Device=" and the identifier, then
            // "::ServicesType=[", the formatted pairs and "]". With DeviceID null, string.Format
            // writes nothing after "Device=". With ServicesValue null, the private formatter
            // throws, so logging an instance that lacks its dictionary fails instead of printing
            // empty brackets.
            return string.Format("{0}::Device={1}::ServicesType=[{2}]", base.ToString(), DeviceID, ToString(ServicesValue));
        }
        #endregion OVERRIDE

        #region IMessage implementation

        /// <summary>
        /// Implements the acceptance of the message by an unknown message visitor
        /// </summary>
        /// <param name="visitor">visitor</param>
        /// <param name="param">optional parameter</param>
        /// <returns>optional result</returns>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            // Second half of the double dispatch: the caller holds only an IMessageVisitor, and
            // this override selects the read-service handler through an explicit cast. A visitor
            // that does not implement IDeviceServiceResultVisitor makes the cast throw
            // InvalidCastException. A null visitor passes the cast and then fails with
            // NullReferenceException on the call. The param argument and the handler's return
            // value pass through unchanged.
            return ((IDeviceServiceResultVisitor)visitor).VisitResultReadService(this, param);
        } 

        #endregion

        /// <summary>
        /// Method that formats the content of the dictionary of services
        /// </summary>
        /// <param name="dictionary">dictionary of services</param>
        /// <returns>formatted content of the dictionary of services</returns>
        private string ToString(IDictionary<string, CValue> dictionary)
        {
            // The null start value is overwritten on the next line before anything is returned.
            string res = null;
            // Each pair becomes "key=value". For example, key "Freq" with a value whose ToString
            // gives "50" yields "Freq=50", and a null value yields "Freq=". Pairs follow the
            // dictionary's own enumeration order, which Dictionary does not specify. List<string>
            // has no ToString(string), so this call binds to the extension imported from
            // Ixvetia.Common.Misc.Extensions, with "-" as its argument. A null dictionary makes
            // the query's Select throw ArgumentNullException.
            res = (from keyValue in dictionary select string.Format("{0}={1}", keyValue.Key, keyValue.Value)).ToList().ToString("-");
            return res;
        }

        /// <summary>
        /// Method that gets the known types for the service contracts generation
        /// </summary>
        public static IEnumerable<Type> GetKnownTypesForService()
        {
            // The serializer finds this method by the name string in the KnownType attribute. The
            // compiler does not check that string, so renaming the method breaks contract loading
            // at runtime. The method must stay static, take no parameters and return
            // IEnumerable<Type>. It builds a new list on each call, so a caller that changes the
            // result does not affect later calls.
            List<Type> list = new List<Type>();
            // Every entry is a typeof expression bound at compile time. A type that disappears
            // from the referenced assemblies stops the build here instead of failing when a
            // message is serialized.
            list.Add(typeof(CCfgSectionContentBase));
            list.Add(typeof(CAvailableCfgSections));
            list.Add(typeof(CSectionContentNetwork));
            list.Add(typeof(CSectionContentInputsECI));
            list.Add(typeof(CSectionContentInputAdvancedECI));
            list.Add(typeof(CSectionContentOutputECI));
            list.Add(typeof(CSectionContentAnalogicalInputsECI));
            list.Add(typeof(CSectionContentEventsECI));
            list.Add(typeof(CSectionContentHMIECI));
            list.Add(typeof(CAnalogicalInputPointECI));
            list.Add(typeof(CS));
            list.Add(typeof(CHistoricalOfCutOffMgr));
            list.Add(typeof(CEr));
            list.Add(typeof(CBillingCounter));
            list.Add(typeof(CTimeCounter));
            list.Add(typeof(CInterHarmonicsTension));
            list.Add(typeof(CP));
            list.Add(typeof(CPMinMax));
            list.Add(typeof(CHistoryEvent));
            list.Add(typeof(CEvent));
            list.Add(typeof(CVoltageCutoffEvent));
            list.Add(typeof(CStates));
            list.Add(typeof(CQ));
            list.Add(typeof(CImpulseCounter));
            list.Add(typeof(CHistory));
            list.Add(typeof(CBasicAlarm));
            list.Add(typeof(CHarmonicRanks));
            list.Add(typeof(CHistoryPower));
            list.Add(typeof(CTempratures));
            list.Add(typeof(CResetService));
            list.Add(typeof(CHistoryParam));
            list.Add(typeof(CInputMeterValuesHistoryParam));
            list.Add(typeof(CI));
            list.Add(typeof(CVoltageUnbalance));
            list.Add(typeof(CProductSerialNum));
            list.Add(typeof(CHistoValue));
            list.Add(typeof(CPowerOffEvent));
            list.Add(typeof(CpF));
            list.Add(typeof(CBillingCountersMgr));
            list.Add(typeof(CFreq));
            list.Add(typeof(CFreqMinMax));
            list.Add(typeof(CU));
            list.Add(typeof(CEs));
            list.Add(typeof(CHistoricalOfVoltageEvents));
            list.Add(typeof(CActiveEnergyMeter));
            // Listed like the others, so values of this type inside ServicesValue can be written
            // and read back. Without an entry here, the serializer rejects them as unexpected
            // types.
            list.Add(typeof(EnumValue));
            list.Add(typeof(CUMinMax));
            list.Add(typeof(CHistoricalOfVoltageEventsMgr));
            list.Add(typeof(CE));
            list.Add(typeof(CAlarmInProgress));
            list.Add(typeof(CResetServices));
            list.Add(typeof(CDateTime));
            list.Add(typeof(CTotalValueCount));
            list.Add(typeof(CMeterValue));
            list.Add(typeof(CTHD));
            list.Add(typeof(CHistoricalOfAlarms));
            list.Add(typeof(CEN50160_Events));
            list.Add(typeof(COneShot));
            list.Add(typeof(COnOff));
            list.Add(typeof(CVoltageSagSwellEvent));
            list.Add(typeof(CVoltageSwellEvent));
            list.Add(typeof(CHistoryInputMeters));
            // Written with its full namespace because the using directives import
            // Rennetix.Services but not its Diagnostic sub-namespace.
            list.Add(typeof(Rennetix.Services.Diagnostic.DiagnosticDcs));
            list.Add(typeof(CIMinMax));
            list.Add(typeof(CPhi));
            list.Add(typeof(CQMinMax));
            list.Add(typeof(CDeviceId));
            list.Add(typeof(CState));
            list.Add(typeof(CEN50160_Event));
            list.Add(typeof(CPower));
            list.Add(typeof(CpFMinMax));
            list.Add(typeof(CFlicker));
            list.Add(typeof(COverrunInProgress));
            list.Add(typeof(CMeters));
            list.Add(typeof(CImpulseCountersMgr));
            list.Add(typeof(CTemprature));
            list.Add(typeof(CAlarmEvent));
            list.Add(typeof(CActiveEnergyMeters));
            list.Add(typeof(CBasicAlarms));
            list.Add(typeof(CEN50160EventCurves));
            list.Add(typeof(CHistoricalOfP));
            list.Add(typeof(CMeter));
            list.Add(typeof(CPowerOnEvent));
            list.Add(typeof(CSMinMax));
            list.Add(typeof(CVoltageSagEvent));
            list.Add(typeof(CHistoryTemprature));
            list.Add(typeof(CHistoryIUV));
            // This type was already added earlier in the method. List<Type> keeps both entries, so
            // the returned sequence holds it twice.
            list.Add(typeof(CSectionContentNetwork));
            list.Add(typeof(CSectionContentInputECI));
            // Fully qualified for the same reason as the other Diagnostic entry: that
            // sub-namespace has no using directive.
            list.Add(typeof(Rennetix.Services.Diagnostic.DiagPolling));
            list.Add(typeof(CVersion));
            list.Add(typeof(CEa));
            list.Add(typeof(CTHDMinMax));
            list.Add(typeof(CElectricalParameter));
            list.Add(typeof(CProductInfo));
            list.Add(typeof(CThresholdAlarms));
            list.Add(typeof(CThresholdAlarm));
            list.Add(typeof(CCustomAlarms));
            list.Add(typeof(CCustomAlarm));
            list.Add(typeof(COutputStates));
            list.Add(typeof(COutputState));
            list.Add(typeof(CInitialOutputStates));
            list.Add(typeof(CInitialOutputState));
            list.Add(typeof(CImpulseMeter));
            list.Add(typeof(CImpulseMeters));
            list.Add(typeof(CTemporalIndexs));
            list.Add(typeof(CPeriodicMeter));
            list.Add(typeof(CPeriodicMeters));
            list.Add(typeof(CEnergyByTariff));
            list.Add(typeof(CAnalogicMeter));
            list.Add(typeof(CAnalogicMeters));
            list.Add(typeof(CAnalogicOutput));
            list.Add(typeof(CAnalogicOutputs));
            // Each concrete variant must be listed on its own. An entry for a base class does not
            // make the serializer accept that base's subclasses, so a new variant needs its own
            // line even if its parent is already present.
            list.Add(typeof(CSectionContentNetworkWithVT));
            list.Add(typeof(CSectionContentNetworkA10));
            list.Add(typeof(CSectionContentNetworkA17));
            list.Add(typeof(CSectionContentNetworkA20v2));
            list.Add(typeof(CSectionContentNetworkA20v3));
            list.Add(typeof(CSectionContentNetworkA40v2));
            list.Add(typeof(CSectionContentNetworkA40v3));
            list.Add(typeof(CSectionContentNetworkA60));
            list.Add(typeof(CSectionContentNetworkA80));
            list.Add(typeof(CSectionContentNetworkCountis));
            list.Add(typeof(CSectionContentNetworkCountisE43));
            list.Add(typeof(CSectionContentNetworkRetrofit));
            list.Add(typeof(CSectionContentNetworkA10R));
            list.Add(typeof(CSectionContentNetworkA20R));
            list.Add(typeof(CSectionContentNetworkA40R));
            list.Add(typeof(CSectionContentNetworkA60R));
            list.Add(typeof(CSectionContentNetworkCountisE53R));
            list.Add(typeof(CSectionContentRCMTrippingCurveA80));
            list.Add(typeof(CRCMTrippingCurvePointA80));
            list.Add(typeof(CSectionContentRCMGeneralSettingsA80));
            list.Add(typeof(CSectionContentRCMOutputsA80));
            list.Add(typeof(CSectionContentRCMOutputA80));
            list.Add(typeof(CSectionContentRCMInputA80));
            list.Add(typeof(CSectionContentRCMSignificantVariationA80));
            list.Add(typeof(CSectionContentMeasurementWithFUV));
            list.Add(typeof(CSectionContentMeasurementA10));
            list.Add(typeof(CSectionContentMeasurementA17));
            list.Add(typeof(CSectionContentMeasurementA20v2));
            list.Add(typeof(CSectionContentMeasurementA20v3));
            list.Add(typeof(CSectionContentMeasurementA40v2));
            list.Add(typeof(CSectionContentMeasurementA40v3));
            list.Add(typeof(CSectionContentMeasurementA60));
            list.Add(typeof(CSectionContentMeasurementA80));
            list.Add(typeof(CSectionContentMeasurementCountis));
            list.Add(typeof(CSectionContentMeasurementCountisE53));
            list.Add(typeof(CfgPulseOutput));
            list.Add(typeof(CfgPulseOutputA20v2));
            list.Add(typeof(CfgPulseOutputA10A20));
            list.Add(typeof(CfgPulseOutputA4060));
            list.Add(typeof(CfgPulseOutputA17));
            list.Add(typeof(CfgPulseOutputE53));
            list.Add(typeof(CSectionContentPulseOutputs));
            list.Add(typeof(CSectionContentPulseOutputsA10));
            list.Add(typeof(CSectionContentPulseOutputsA17));
            list.Add(typeof(CSectionContentPulseOutputsA20v2));
            list.Add(typeof(CSectionContentPulseOutputsA20v3));
            // A type listed here must itself be serializable by the DataContractSerializer. An
            // unusable type can make the serializer throw while it builds the contract for
            // ResultReadService, which affects every message of this class, not only those
            // carrying that type.
            list.Add(typeof(CSectionContentPulseOutputsA40v2));
            list.Add(typeof(CSectionContentPulseOutputsA40v3));
            list.Add(typeof(CSectionContentPulseOutputsA60));
            list.Add(typeof(CSectionContentPulseOutputsE53));
            list.Add(typeof(CSectionContentQualityEvents));
            list.Add(typeof(CSectionContentQualityEventsA40v2));
            list.Add(typeof(CSectionContentQualityEventsA40v3));
            list.Add(typeof(CSectionContentQualityEventsA6080));
            list.Add(typeof(CSectionContentQualityEventsA60));
            list.Add(typeof(CSectionContentQualityEventsA80));
            list.Add(typeof(CSectionContentCommunicationA40v2));
            list.Add(typeof(CSectionContentCommunicationA40v3));
            list.Add(typeof(CSectionContentCommunicationA60));
            list.Add(typeof(CSectionContentCommunicationA80));
            list.Add(typeof(CSectionContentModbusConfigE03E04));
            list.Add(typeof(CfgOutputAlarm));
            list.Add(typeof(CfgOutputAlarmA40v2));
            list.Add(typeof(CfgOutputAlarmA40v3));
            list.Add(typeof(CfgOutputAlarmA60));
            list.Add(typeof(CSectionContentOutputAlarms));
            list.Add(typeof(CSectionContentOutputAlarmsA40v2));
            list.Add(typeof(CSectionContentOutputAlarmsA40v3));
            list.Add(typeof(CSectionContentOutputAlarmsA60));
            list.Add(typeof(CfgAnalogicalOutput));
            list.Add(typeof(CfgAnalogicalOutputA4060));
            list.Add(typeof(CSectionContentAnalogicalOutputs));
            list.Add(typeof(CSectionContentAnalogicalOutputsA40v2));
            list.Add(typeof(CSectionContentAnalogicalOutputsA40v3));
            list.Add(typeof(CSectionContentAnalogicalOutputsA60));
            list.Add(typeof(CTariffInProgress));
            list.Add(typeof(CCrestFactor));
            list.Add(typeof(CPhaseShift));
            list.Add(typeof(CSwitchPosition));
            list.Add(typeof(CSwitchPriority));
            list.Add(typeof(CSwitchOperatingMode));
            list.Add(typeof(CSwitchCommand));
            list.Add(typeof(CSwitchTestInProgress));
            list.Add(typeof(CSwitchSource1State));
            list.Add(typeof(CSwitchSource2State));
            list.Add(typeof(CSwitchProductAvailability));
            list.Add(typeof(CSwitchFaultSummary));
            list.Add(typeof(CSectionContentLoadPowerMonitoring));
            list.Add(typeof(CSwitchReady));
            list.Add(typeof(CfgVoltageThreshold));
            list.Add(typeof(CSectionContentVoltageThresholdAtys));
            list.Add(typeof(CSectionContentNetworkATyS));
            list.Add(typeof(CSectionContentTimersATyS));
            list.Add(typeof(CfgInput));
            list.Add(typeof(CSectionContentInputsATyS));
            list.Add(typeof(CfgOutput));
            list.Add(typeof(CSectionContentOutputsATyS));
            list.Add(typeof(CfgEngineExerciser));
            list.Add(typeof(CSectionContentEngineExerciser));
            list.Add(typeof(CCounter));
            list.Add(typeof(CDiagnosticEvent));
            list.Add(typeof(CDiagnosticEvents));
            list.Add(typeof(CSectionContentCommunicationATySP));
            list.Add(typeof(CfgPulseOutputA20v3));
            // Known types given here apply while the serializer works through this message's
            // graph. Values nested inside other listed values are resolved through this same list.
            list.Add(typeof(CSectionContentModbusBCMS));
            list.Add(typeof(CSectionContentSNMPBCMS));
            list.Add(typeof(CSectionContentBranchArchitectureBCMS));
            list.Add(typeof(CSectionContentVoltageArchitectureBCMS));
            list.Add(typeof(CPlugNumberParam));
            list.Add(typeof(COutputStatus));
            list.Add(typeof(CAh));
            list.Add(typeof(CPercentage));
            list.Add(typeof(CLoadRate));
            list.Add(typeof(CReadProtocol));
            list.Add(typeof(CReadSNMPProtocolParam));
            list.Add(typeof(CGenericValue));
            list.Add(typeof(CBaseEvent));
            list.Add(typeof(CEvents));
            list.Add(typeof(CSectionContentMainBreakerBCMS));
            list.Add(typeof(CBCMSAlarm));
            list.Add(typeof(CSectionContentAlarmsBCMS));
            list.Add(typeof(CBranchCircuit));
            list.Add(typeof(CSectionContentBranchCircuitBCMS));
            list.Add(typeof(CReadCommandProtocolParam));
            list.Add(typeof(CString));
            list.Add(typeof(CObject));
            list.Add(typeof(CChannelNumberList));
            list.Add(typeof(CCount));
            list.Add(typeof(CValueList));
            list.Add(typeof(CChannelNumber));
            list.Add(typeof(CSectionContentDummy));
            list.Add(typeof(CSectionContentNetworkB30));
            list.Add(typeof(CSectionContentNetworkI35DC));
            list.Add(typeof(CSectionContentQualityEventsB30));
            list.Add(typeof(CSectionContentMeasurementB30));
            list.Add(typeof(CSectionContentCommunicationB30));
            list.Add(typeof(CSectionContentLoadDefinitionB30));
            list.Add(typeof(CLoadDefinition));
            list.Add(typeof(CLoadDefinitionB30));
            list.Add(typeof(CCTDefinition));
            list.Add(typeof(CSectionContentLoadDefinitionNewA40));
            list.Add(typeof(CLoadCurve));
            list.Add(typeof(CSectionContentLoadCurves));
            list.Add(typeof(CValueRecording));
            list.Add(typeof(CSectionContentValuesRecording));
            list.Add(typeof(CSectionContentProductIdentB30));
            list.Add(typeof(CSectionContentEthernetG50));
            list.Add(typeof(CSectionContentSNTPServerG50));
            list.Add(typeof(CSectionContentMeasurementUHead));
            list.Add(typeof(CSectionContentMeasurementIHead));
            list.Add(typeof(CSectionContentSMTPClientG50));
            list.Add(typeof(CSectionContentSNTPTopSynchrosG50));
            list.Add(typeof(CAnalogAlarmB30));
            list.Add(typeof(CLogicalAlarmB30));
            list.Add(typeof(CCombinationAlarmB30));
            list.Add(typeof(CCombinationAlarmIO20));
            list.Add(typeof(CCombinationAlarmNewA40));
            list.Add(typeof(CAlarmB30));
            list.Add(typeof(CSystemAlarmB30));
            list.Add(typeof(CEN50160AlarmB30));
            list.Add(typeof(CInrushAlarmB30));
            list.Add(typeof(CSectionContentRFG50));
            list.Add(typeof(CTestMail));
            list.Add(typeof(CSectionContentLoadCurvesI35));
            list.Add(typeof(CSectionContentValuesRecordingI35));
            list.Add(typeof(CAnalogAlarmEE100));
            list.Add(typeof(CCombinationAlarmEE100));
            list.Add(typeof(CCombinationAlarmI45));
            list.Add(typeof(CfgLogicalInput));
            list.Add(typeof(CfgLogicalOutput));
            list.Add(typeof(CfgAnalogInput));
            list.Add(typeof(CfgAnalogIO20Input));
            list.Add(typeof(CfgAnalogOutput));
            list.Add(typeof(CfgLogicalIO10Input));
            list.Add(typeof(LogicalIOFunction));
            list.Add(typeof(CfgLogicalIO10Output));
            list.Add(typeof(CfgLogicalNewA40Output));
            list.Add(typeof(CSectionContentIOIO10));
            list.Add(typeof(CRFDeepScanResult));
            list.Add(typeof(CRFScanFreeResults));
            list.Add(typeof(CRFScanFreeResult));
            list.Add(typeof(CfgInputOutputBase));
            list.Add(typeof(CSectionContentIOB30));
            list.Add(typeof(CSectionContentAlarmsB30));
            list.Add(typeof(CInrushEvent));
            list.Add(typeof(CSectionContentInrushEventsB30));
            list.Add(typeof(CUnballastingAlarmB30));
            list.Add(typeof(CSectionContentCOMModuleB30));
            list.Add(typeof(CEN50160EventLogData));
            list.Add(typeof(CEN50160EventsStatus));
            list.Add(typeof(CEN50160EventStatus));
            list.Add(typeof(CEN50160InrushStatus));
            list.Add(typeof(CStatusBreakerState));
            list.Add(typeof(CStatusTripState));
            list.Add(typeof(CTestALMS16));
            list.Add(typeof(CTestALMS32));
            list.Add(typeof(CTestALMU16));
            list.Add(typeof(CTestALMU32));
            list.Add(typeof(CAlarmLogs));
            list.Add(typeof(CAlarmsStatus));
            // Two different types that map to the same data contract name and namespace cannot
            // both be known types. Adding a new type whose contract name clashes with an existing
            // entry makes the serializer throw when it collects the list.
            list.Add(typeof(CAlarmStatus));
            list.Add(typeof(CFreqNominal));
            list.Add(typeof(CLoadType));
            list.Add(typeof(CNetworkType));
            list.Add(typeof(CPhaseRotation));
            list.Add(typeof(CVoltageAdaptor));
            list.Add(typeof(CTrendConfig));
            list.Add(typeof(CTrendsConfig));
            list.Add(typeof(CLoadAvailable));
            list.Add(typeof(CLoadsAvailable));
            list.Add(typeof(CMultiFluidAvailable));
            list.Add(typeof(CMultiFluidsAvailable));
            list.Add(typeof(CLoadNumber));
            list.Add(typeof(CLoadNumberParam));
            list.Add(typeof(CMultiFluidNumber));
            list.Add(typeof(CInitialInputState));
            list.Add(typeof(CInitialInputStates));
            list.Add(typeof(CStatesNumber));
            list.Add(typeof(CStateAvailable));
            list.Add(typeof(CStatesAvailable));
            list.Add(typeof(CStatesStatus));
            list.Add(typeof(CStateStatus));
            list.Add(typeof(CTHDType));
            list.Add(typeof(CMinutes));
            list.Add(typeof(CRASDeviceType));
            list.Add(typeof(CHistoryLoadParam));
            list.Add(typeof(CTimeZone));
            list.Add(typeof(CAutoDetectionDevice));
            list.Add(typeof(CAutoDetectionDevices));
            list.Add(typeof(CConflictedDevice));
            list.Add(typeof(CAutoDetectedDevice));
            list.Add(typeof(CBlinkDeviceNM));
            list.Add(typeof(CSectionContentNetworkATySM));
            list.Add(typeof(CSectionContentTimersATySpM));
            list.Add(typeof(CCombinationAlarmG50));
            list.Add(typeof(CKFactor));
            list.Add(typeof(CSectionContentHMI));
            list.Add(typeof(CSectionContentCommunicationD30));
            list.Add(typeof(CCfgTariff));
            list.Add(typeof(CSectionContentMultiTariff));
            list.Add(typeof(CCfgTariffTimeSlot));
            list.Add(typeof(CCfgSectionContentChildBase));
            list.Add(typeof(CPropertyDependencyItem));
            list.Add(typeof(CfgInputA17IN));
            list.Add(typeof(CSectionContentInputsA17));
            list.Add(typeof(CSectionContentAutoAddressingRange));
            list.Add(typeof(CSectionContentSlaveCommunication));
            list.Add(typeof(CSectionContentAFD));
            list.Add(typeof(CSectionContentTemperatureInputs));
            list.Add(typeof(CfgTemperatureInput));
            list.Add(typeof(CImpulseMeterNM));
            // This type is also added earlier in the method, so it appears twice in the returned
            // list.
            list.Add(typeof(CAlarmLogs));
            list.Add(typeof(CAlarmData));
            list.Add(typeof(CSpecificDataLogBase));
            list.Add(typeof(CAnalogAlarmSpecificData));
            list.Add(typeof(CCombinationAlarmSpecificData));
            list.Add(typeof(CLogicalAlarmSpecificData));
            list.Add(typeof(CEN50160AlarmSpecificData));
            list.Add(typeof(CInrushAlarmSpecificData));
            list.Add(typeof(CSystemAssociationVIAlarmSpecificData));
            list.Add(typeof(CSystemConflictDetectedSpecificData));
            list.Add(typeof(CSystemCTDiconnectedAlarmSpecificData));
            list.Add(typeof(CSystemErrorOnEmailSendingSpecificData));
            list.Add(typeof(CSystemFTPSpecificData));
            list.Add(typeof(CSystemMACAddressNotSetSpecificData));
            list.Add(typeof(CSystemNetRotationAlarmSpecificData));
            list.Add(typeof(CSystemPrimSettingsAlarmSpecificData));
            list.Add(typeof(CSystemRTCBackupBatteryAlarmSpecificData));
            list.Add(typeof(CSystemSlaveNotRespondingSpecificData));
            list.Add(typeof(CCommonSystemAlarmSpecificData));
            // When a device service starts returning a new value type, it must be appended here.
            // Otherwise serializing a ResultReadService holding that value fails, even though the
            // type compiles and works elsewhere.
            list.Add(typeof(CReadModbusGenericParam));
            list.Add(typeof(CSectionContentSlaveSNMP));
            list.Add(typeof(CSectionContentEthernetD70));
            list.Add(typeof(CSectionContentSMTPClientD70));
            list.Add(typeof(CSectionContentSlaveBacnet));
            list.Add(typeof(CSectionContentSNTPServerD70));
            list.Add(typeof(CSectionContentSNTPServerNewA40));
            list.Add(typeof(CSectionContentProfibus));
            list.Add(typeof(CfgProfibusModuleItem));
            list.Add(typeof(CCalibrateCTValues));
            list.Add(typeof(CSectionContentLoadCurvesI35DC));
            list.Add(typeof(CLoadCurveDC));
            list.Add(typeof(CSectionContentMeasurementNewA40));
            list.Add(typeof(CfgPulseOutputNewA10A20));
            list.Add(typeof(CSectionContentHMINewA40));
            list.Add(typeof(CCombinationAlarmDC));
            list.Add(typeof(CLoadDefinitionCountisDigiware));
            list.Add(typeof(CSectionContentLoadDefinitionCountisDigiware));
            list.Add(typeof(CSectionContentLedConfigurationCountisDigiware));
            list.Add(typeof(CBooleanAlarm));
            list.Add(typeof(CCombinationAlarmDirisDigiware));
            list.Add(typeof(CSectionContentOverview));
            // This type was also added a few entries earlier, so it too is returned twice. New
            // types go before the return below.
            list.Add(typeof(CfgPulseOutputNewA10A20));
            // Returns the concrete List<Type> with entries in the order they were added, repeats
            // included.
            return list;
        }
    }
}
