/*
 * Defines a serializable result message that carries a device ID and a list of ServiceValueDto
 * values, and supplies every concrete type the serializer may meet inside that list.
 * DataContractSerializer reads the KnownType attribute, calls GetKnownTypesForService by name, and
 * uses the returned types to write and resolve type names for values whose runtime type differs
 * from their declared member type. Accept hands the message to an IDeviceServiceResultVisitor for
 * double dispatch, and ToString adds the device ID to the base text. The known-type list is
 * effectively a contract between sender and receiver, because both sides must resolve the same
 * contract names.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.RemoteReading.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
    /// <summary>
    /// Only [DataMember] properties go on the wire. KnownType names a static method rather than
    /// listing types inline, so the whole set lives in one method and is looked up by name when the
    /// serializer builds the contract.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypesForService")]
    public class ResultReadServices : ResultMessage
    {
        public ResultReadServices()
        {
            // The list starts empty only for instances made with new. DataContractSerializer does
            // not run constructors when deserializing, so a received message whose payload lacks
            // this member keeps it null.
            ServicesValue = new List<ServiceValueDto>();
        }

        #region Properties

        /// <summary>
        /// A null DeviceID is written as a nil element, and ToString renders it as an empty string.
        /// </summary>
        [DataMember]
        public string DeviceID { get; set; }
        /// <summary>
        /// Serialized as a collection whose element order is kept on the wire, so readers see the
        /// values in the order they were added.
        /// </summary>
        [DataMember]
        public List<ServiceValueDto> ServicesValue { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps the base text so log lines retain the common result fields. If the base returns B
        /// and DeviceID is "D1", the result is "B::Device=D1"; string.Format prints a null DeviceID
        /// as empty, giving "B::Device=".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}::Device={1}", base.ToString(), DeviceID);
        }

        /// <summary>
        /// Double dispatch: the caller holds a general IMessageVisitor, and this override selects
        /// VisitResultReadServices, returning that method's result and passing param through
        /// unchanged. The visitor must implement IDeviceServiceResultVisitor, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            return ((IDeviceServiceResultVisitor)visitor).VisitResultReadServices(this, param);
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Renders each entry as key=value through string.Format, which calls the CValue's own
        /// ToString and prints a null value as empty. The pieces are then passed as a list to the
        /// ToString extension with "-". For a key "U1" whose value prints as 230, the piece is
        /// "U1=230". The dictionary must not be null, because Enumerable.Select throws
        /// ArgumentNullException.
        /// </summary>
        string ToString(IDictionary<string, CValue> dictionary)
        {
            string value = null;
            // The pieces follow the dictionary's enumeration order, which for a Dictionary is not
            // guaranteed to be insertion order.
            value = dictionary.Select(keyValue => string.Format("{0}={1}", keyValue.Key, keyValue.Value)).ToList().ToString("-");
            return value;
        }
        #endregion

        #region static methods

        /// <summary>
        /// The serializer finds this method through the string in the KnownType attribute, so it
        /// must stay static and parameterless and return IEnumerable&lt;Type&gt;. Its name must
        /// match that string exactly. Renaming either one without the other still compiles, but it
        /// throws at runtime when the serializer first builds the contract for ResultReadServices,
        /// which then blocks every send and receive of this message.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypesForService()
        {
            // Each call builds and returns a new list, so a caller that changes the result does
            // not affect later calls.
            var knowTypes = new List<Type>();
            // The order of entries has no effect, because incoming types are resolved by data
            // contract name and namespace, not by position in this list.
            knowTypes.Add(typeof(CCfgSectionContentBase));
            knowTypes.Add(typeof(CAvailableCfgSections));
            knowTypes.Add(typeof(CSectionContentNetwork));
            knowTypes.Add(typeof(CSectionContentInputsECI));
            knowTypes.Add(typeof(CSectionContentInputAdvancedECI));
            knowTypes.Add(typeof(CSectionContentOutputECI));
            knowTypes.Add(typeof(CSectionContentAnalogicalInputsECI));
            knowTypes.Add(typeof(CSectionContentEventsECI));
            knowTypes.Add(typeof(CSectionContentHMIECI));
            knowTypes.Add(typeof(CAnalogicalInputPointECI));
            knowTypes.Add(typeof(CS));
            knowTypes.Add(typeof(CHistoricalOfCutOffMgr));
            knowTypes.Add(typeof(CEr));
            knowTypes.Add(typeof(CBillingCounter));
            knowTypes.Add(typeof(CTimeCounter));
            // Every runtime type that can appear below ResultReadServices with a declared type
            // different from its own must be listed. If a listed type is missing, writing it
            // throws a SerializationException that names the unexpected contract, and the
            // receiving side cannot resolve the type name it reads.
            knowTypes.Add(typeof(CInterHarmonicsTension));
            knowTypes.Add(typeof(CP));
            knowTypes.Add(typeof(CPMinMax));
            knowTypes.Add(typeof(CHistoryEvent));
            knowTypes.Add(typeof(CEvent));
            knowTypes.Add(typeof(CVoltageCutoffEvent));
            knowTypes.Add(typeof(CStates));
            knowTypes.Add(typeof(CQ));
            knowTypes.Add(typeof(CImpulseCounter));
            knowTypes.Add(typeof(CHistory));
            knowTypes.Add(typeof(CBasicAlarm));
            knowTypes.Add(typeof(CHarmonicRanks));
            knowTypes.Add(typeof(CHistoryPower));
            knowTypes.Add(typeof(CTempratures));
            knowTypes.Add(typeof(CResetService));
            knowTypes.Add(typeof(CHistoryParam));
            knowTypes.Add(typeof(CInputMeterValuesHistoryParam));
            knowTypes.Add(typeof(CI));
            knowTypes.Add(typeof(CVoltageUnbalance));
            knowTypes.Add(typeof(CProductSerialNum));
            knowTypes.Add(typeof(CHistoValue));
            knowTypes.Add(typeof(CPowerOffEvent));
            knowTypes.Add(typeof(CpF));
            knowTypes.Add(typeof(CBillingCountersMgr));
            knowTypes.Add(typeof(CFreq));
            knowTypes.Add(typeof(CFreqMinMax));
            knowTypes.Add(typeof(CU));
            knowTypes.Add(typeof(CEs));
            knowTypes.Add(typeof(CHistoricalOfVoltageEvents));
            knowTypes.Add(typeof(CActiveEnergyMeter));
            knowTypes.Add(typeof(EnumValue));
            knowTypes.Add(typeof(CUMinMax));
            knowTypes.Add(typeof(CHistoricalOfVoltageEventsMgr));
            knowTypes.Add(typeof(CE));
            knowTypes.Add(typeof(CAlarmInProgress));
            knowTypes.Add(typeof(CResetServices));
            knowTypes.Add(typeof(CDateTime));
            knowTypes.Add(typeof(CTotalValueCount));
            knowTypes.Add(typeof(CMeterValue));
            knowTypes.Add(typeof(CTHD));
            knowTypes.Add(typeof(CHistoricalOfAlarms));
            knowTypes.Add(typeof(CEN50160_Events));
            knowTypes.Add(typeof(COneShot));
            knowTypes.Add(typeof(COnOff));
            knowTypes.Add(typeof(CVoltageSagSwellEvent));
            knowTypes.Add(typeof(CVoltageSwellEvent));
            knowTypes.Add(typeof(CHistoryInputMeters));
            knowTypes.Add(typeof(DiagnosticDcs));
            knowTypes.Add(typeof(CIMinMax));
            knowTypes.Add(typeof(CPhi));
            knowTypes.Add(typeof(CQMinMax));
            knowTypes.Add(typeof(CDeviceId));
            knowTypes.Add(typeof(CState));
            knowTypes.Add(typeof(CEN50160_Event));
            knowTypes.Add(typeof(CPower));
            knowTypes.Add(typeof(CpFMinMax));
            knowTypes.Add(typeof(CFlicker));
            knowTypes.Add(typeof(COverrunInProgress));
            knowTypes.Add(typeof(CMeters));
            knowTypes.Add(typeof(CImpulseCountersMgr));
            knowTypes.Add(typeof(CTemprature));
            knowTypes.Add(typeof(CAlarmEvent));
            knowTypes.Add(typeof(CActiveEnergyMeters));
            knowTypes.Add(typeof(CBasicAlarms));
            knowTypes.Add(typeof(CEN50160EventCurves));
            knowTypes.Add(typeof(CHistoricalOfP));
            knowTypes.Add(typeof(CMeter));
            knowTypes.Add(typeof(CPowerOnEvent));
            knowTypes.Add(typeof(CSMinMax));
            knowTypes.Add(typeof(CVoltageSagEvent));
            knowTypes.Add(typeof(CHistoryTemprature));
            knowTypes.Add(typeof(CHistoryIUV));
            // CSectionContentNetwork is already registered above. Listing the same type twice is
            // accepted, because the serializer rejects only two different types that share one
            // data contract name and namespace.
            knowTypes.Add(typeof(CSectionContentNetwork));
            knowTypes.Add(typeof(CSectionContentInputECI));
            // Diagnostic types come from Rennetix.Services.Diagnostic, so that namespace must stay
            // imported for the list to compile.
            knowTypes.Add(typeof(DiagPolling));
            knowTypes.Add(typeof(CVersion));
            knowTypes.Add(typeof(CEa));
            knowTypes.Add(typeof(CTHDMinMax));
            knowTypes.Add(typeof(CElectricalParameter));
            knowTypes.Add(typeof(CProductInfo));
            knowTypes.Add(typeof(CThresholdAlarms));
            knowTypes.Add(typeof(CThresholdAlarm));
            knowTypes.Add(typeof(CCustomAlarms));
            knowTypes.Add(typeof(CCustomAlarm));
            knowTypes.Add(typeof(COutputStates));
            knowTypes.Add(typeof(COutputState));
            knowTypes.Add(typeof(CInitialOutputStates));
            knowTypes.Add(typeof(CInitialOutputState));
            knowTypes.Add(typeof(CImpulseMeter));
            knowTypes.Add(typeof(CImpulseMeters));
            knowTypes.Add(typeof(CTemporalIndexs));
            knowTypes.Add(typeof(CPeriodicMeter));
            knowTypes.Add(typeof(CPeriodicMeters));
            knowTypes.Add(typeof(CEnergyByTariff));
            knowTypes.Add(typeof(CAnalogicMeter));
            knowTypes.Add(typeof(CAnalogicMeters));
            knowTypes.Add(typeof(CAnalogicOutput));
            knowTypes.Add(typeof(CAnalogicOutputs));
            // Each variant has its own entry because registering one type does not make types
            // derived from it known. A new variant therefore needs its own line here.
            knowTypes.Add(typeof(CSectionContentNetworkWithVT));
            knowTypes.Add(typeof(CSectionContentNetworkA10));
            knowTypes.Add(typeof(CSectionContentNetworkA17));
            knowTypes.Add(typeof(CSectionContentNetworkA20v2));
            knowTypes.Add(typeof(CSectionContentNetworkA20v3));
            knowTypes.Add(typeof(CSectionContentNetworkA40v2));
            knowTypes.Add(typeof(CSectionContentNetworkA40v3));
            knowTypes.Add(typeof(CSectionContentNetworkA60));
            knowTypes.Add(typeof(CSectionContentNetworkA80));
            knowTypes.Add(typeof(CSectionContentNetworkCountis));
            knowTypes.Add(typeof(CSectionContentNetworkCountisE43));
            knowTypes.Add(typeof(CSectionContentNetworkRetrofit));
            knowTypes.Add(typeof(CSectionContentNetworkA10R));
            knowTypes.Add(typeof(CSectionContentNetworkA20R));
            knowTypes.Add(typeof(CSectionContentNetworkA40R));
            knowTypes.Add(typeof(CSectionContentNetworkA60R));
            knowTypes.Add(typeof(CSectionContentNetworkCountisE53R));
            knowTypes.Add(typeof(CSectionContentRCMTrippingCurveA80));
            knowTypes.Add(typeof(CRCMTrippingCurvePointA80));
            knowTypes.Add(typeof(CSectionContentRCMGeneralSettingsA80));
            knowTypes.Add(typeof(CSectionContentRCMOutputsA80));
            knowTypes.Add(typeof(CSectionContentRCMOutputA80));
            knowTypes.Add(typeof(CSectionContentRCMInputA80));
            knowTypes.Add(typeof(CSectionContentRCMSignificantVariationA80));
            knowTypes.Add(typeof(CSectionContentMeasurementWithFUV));
            knowTypes.Add(typeof(CSectionContentMeasurementA10));
            knowTypes.Add(typeof(CSectionContentMeasurementA17));
            knowTypes.Add(typeof(CSectionContentMeasurementA20v2));
            knowTypes.Add(typeof(CSectionContentMeasurementA20v3));
            knowTypes.Add(typeof(CSectionContentMeasurementA40v2));
            knowTypes.Add(typeof(CSectionContentMeasurementA40v3));
            knowTypes.Add(typeof(CSectionContentMeasurementA60));
            knowTypes.Add(typeof(CSectionContentMeasurementA80));
            knowTypes.Add(typeof(CSectionContentMeasurementCountis));
            knowTypes.Add(typeof(CSectionContentMeasurementCountisE53));
            // Known types declared on ResultReadServices apply throughout the graph serialized
            // from it. Types nested deep inside a service value are covered by this list, not only
            // the direct elements of ServicesValue.
            knowTypes.Add(typeof(CfgPulseOutput));
            knowTypes.Add(typeof(CfgPulseOutputA20v2));
            knowTypes.Add(typeof(CfgPulseOutputA10A20));
            knowTypes.Add(typeof(CfgPulseOutputA4060));
            knowTypes.Add(typeof(CfgPulseOutputA17));
            knowTypes.Add(typeof(CfgPulseOutputE53));
            knowTypes.Add(typeof(CSectionContentPulseOutputs));
            knowTypes.Add(typeof(CSectionContentPulseOutputsA10));
            knowTypes.Add(typeof(CSectionContentPulseOutputsA17));
            knowTypes.Add(typeof(CSectionContentPulseOutputsA20v2));
            knowTypes.Add(typeof(CSectionContentPulseOutputsA20v3));
            knowTypes.Add(typeof(CSectionContentPulseOutputsA40v2));
            knowTypes.Add(typeof(CSectionContentPulseOutputsA40v3));
            knowTypes.Add(typeof(CSectionContentPulseOutputsA60));
            knowTypes.Add(typeof(CSectionContentPulseOutputsE53));
            knowTypes.Add(typeof(CSectionContentQualityEvents));
            knowTypes.Add(typeof(CSectionContentQualityEventsA40v2));
            knowTypes.Add(typeof(CSectionContentQualityEventsA40v3));
            knowTypes.Add(typeof(CSectionContentQualityEventsA6080));
            knowTypes.Add(typeof(CSectionContentQualityEventsA60));
            knowTypes.Add(typeof(CSectionContentQualityEventsA80));
            knowTypes.Add(typeof(CSectionContentCommunicationA40v2));
            knowTypes.Add(typeof(CSectionContentCommunicationA40v3));
            knowTypes.Add(typeof(CSectionContentCommunicationA60));
            knowTypes.Add(typeof(CSectionContentCommunicationA80));
            knowTypes.Add(typeof(CSectionContentModbusConfigE03E04));
            knowTypes.Add(typeof(CfgOutputAlarm));
            knowTypes.Add(typeof(CfgOutputAlarmA40v2));
            knowTypes.Add(typeof(CfgOutputAlarmA40v3));
            knowTypes.Add(typeof(CfgOutputAlarmA60));
            knowTypes.Add(typeof(CSectionContentOutputAlarms));
            knowTypes.Add(typeof(CSectionContentOutputAlarmsA40v2));
            knowTypes.Add(typeof(CSectionContentOutputAlarmsA40v3));
            knowTypes.Add(typeof(CSectionContentOutputAlarmsA60));
            knowTypes.Add(typeof(CfgAnalogicalOutput));
            knowTypes.Add(typeof(CfgAnalogicalOutputA4060));
            knowTypes.Add(typeof(CSectionContentAnalogicalOutputs));
            knowTypes.Add(typeof(CSectionContentAnalogicalOutputsA40v2));
            knowTypes.Add(typeof(CSectionContentAnalogicalOutputsA40v3));
            knowTypes.Add(typeof(CSectionContentAnalogicalOutputsA60));
            knowTypes.Add(typeof(CTariffInProgress));
            knowTypes.Add(typeof(CCrestFactor));
            knowTypes.Add(typeof(CPhaseShift));
            knowTypes.Add(typeof(CSwitchPosition));
            knowTypes.Add(typeof(CSwitchPriority));
            knowTypes.Add(typeof(CSwitchOperatingMode));
            // Two different types with the same data contract name and namespace cannot both be
            // listed, because building the contract then throws InvalidDataContractException.
            // Contract names must stay unique across the whole list.
            knowTypes.Add(typeof(CSwitchCommand));
            knowTypes.Add(typeof(CSwitchTestInProgress));
            knowTypes.Add(typeof(CSwitchSource1State));
            knowTypes.Add(typeof(CSwitchSource2State));
            knowTypes.Add(typeof(CSwitchProductAvailability));
            knowTypes.Add(typeof(CSwitchFaultSummary));
            // A missing entry fails only when an instance of that type is actually written or
            // read. Gaps in this list therefore surface at runtime for the messages that contain
            // such values, not at startup.
            knowTypes.Add(typeof(CSectionContentLoadPowerMonitoring));
            knowTypes.Add(typeof(CSwitchReady));
            knowTypes.Add(typeof(CfgVoltageThreshold));
            knowTypes.Add(typeof(CSectionContentVoltageThresholdAtys));
            knowTypes.Add(typeof(CSectionContentNetworkATyS));
            knowTypes.Add(typeof(CSectionContentTimersATyS));
            knowTypes.Add(typeof(CfgInput));
            knowTypes.Add(typeof(CSectionContentInputsATyS));
            knowTypes.Add(typeof(CfgOutput));
            knowTypes.Add(typeof(CSectionContentOutputsATyS));
            knowTypes.Add(typeof(CfgEngineExerciser));
            knowTypes.Add(typeof(CSectionContentEngineExerciser));
            knowTypes.Add(typeof(CCounter));
            knowTypes.Add(typeof(CDiagnosticEvent));
            knowTypes.Add(typeof(CDiagnosticEvents));
            knowTypes.Add(typeof(CSectionContentCommunicationATySP));
            knowTypes.Add(typeof(CfgPulseOutputA20v3));
            knowTypes.Add(typeof(CSectionContentModbusBCMS));
            knowTypes.Add(typeof(CSectionContentSNMPBCMS));
            knowTypes.Add(typeof(CSectionContentBranchArchitectureBCMS));
            knowTypes.Add(typeof(CSectionContentVoltageArchitectureBCMS));
            knowTypes.Add(typeof(CPlugNumberParam));
            knowTypes.Add(typeof(COutputStatus));
            knowTypes.Add(typeof(CAh));
            knowTypes.Add(typeof(CPercentage));
            knowTypes.Add(typeof(CLoadRate));
            knowTypes.Add(typeof(CReadProtocol));
            knowTypes.Add(typeof(CReadSNMPProtocolParam));
            knowTypes.Add(typeof(CGenericValue));
            knowTypes.Add(typeof(CBaseEvent));
            knowTypes.Add(typeof(CEvents));
            knowTypes.Add(typeof(CSectionContentMainBreakerBCMS));
            knowTypes.Add(typeof(CBCMSAlarm));
            knowTypes.Add(typeof(CSectionContentAlarmsBCMS));
            knowTypes.Add(typeof(CBranchCircuit));
            knowTypes.Add(typeof(CSectionContentBranchCircuitBCMS));
            knowTypes.Add(typeof(CReadCommandProtocolParam));
            knowTypes.Add(typeof(CString));
            knowTypes.Add(typeof(CObject));
            knowTypes.Add(typeof(CChannelNumberList));
            knowTypes.Add(typeof(CCount));
            knowTypes.Add(typeof(CValueList));
            knowTypes.Add(typeof(CChannelNumber));
            knowTypes.Add(typeof(CSectionContentDummy));
            knowTypes.Add(typeof(CSectionContentNetworkB30));
            knowTypes.Add(typeof(CSectionContentNetworkI35DC));
            knowTypes.Add(typeof(CSectionContentQualityEventsB30));
            knowTypes.Add(typeof(CSectionContentMeasurementB30));
            knowTypes.Add(typeof(CSectionContentCommunicationB30));
            knowTypes.Add(typeof(CSectionContentLoadDefinitionB30));
            knowTypes.Add(typeof(CLoadDefinition));
            knowTypes.Add(typeof(CLoadDefinitionB30));
            knowTypes.Add(typeof(CCTDefinition));
            knowTypes.Add(typeof(CLoadCurve));
            knowTypes.Add(typeof(CSectionContentLoadCurves));
            knowTypes.Add(typeof(CValueRecording));
            knowTypes.Add(typeof(CSectionContentValuesRecording));
            knowTypes.Add(typeof(CSectionContentProductIdentB30));
            knowTypes.Add(typeof(CSectionContentEthernetG50));
            knowTypes.Add(typeof(CSectionContentSNTPServerG50));
            knowTypes.Add(typeof(CSectionContentMeasurementUHead));
            knowTypes.Add(typeof(CSectionContentMeasurementIHead));
            knowTypes.Add(typeof(CSectionContentSMTPClientG50));
            knowTypes.Add(typeof(CSectionContentSNTPTopSynchrosG50));
            knowTypes.Add(typeof(CAnalogAlarmB30));
            knowTypes.Add(typeof(CLogicalAlarmB30));
            knowTypes.Add(typeof(CCombinationAlarmB30));
            knowTypes.Add(typeof(CCombinationAlarmIO20));
            knowTypes.Add(typeof(CAlarmB30));
            knowTypes.Add(typeof(CSystemAlarmB30));
            knowTypes.Add(typeof(CEN50160AlarmB30));
            knowTypes.Add(typeof(CInrushAlarmB30));
            knowTypes.Add(typeof(CSectionContentRFG50));
            knowTypes.Add(typeof(CTestMail));
            knowTypes.Add(typeof(CSectionContentLoadCurvesI35));
            knowTypes.Add(typeof(CSectionContentValuesRecordingI35));
            knowTypes.Add(typeof(CAnalogAlarmEE100));
            knowTypes.Add(typeof(CCombinationAlarmEE100));
            knowTypes.Add(typeof(CCombinationAlarmI45));
            knowTypes.Add(typeof(CfgLogicalInput));
            knowTypes.Add(typeof(CfgLogicalOutput));
            knowTypes.Add(typeof(CfgAnalogInput));
            knowTypes.Add(typeof(CfgAnalogIO20Input));
            knowTypes.Add(typeof(CfgAnalogOutput));
            knowTypes.Add(typeof(CfgLogicalIO10Input));
            knowTypes.Add(typeof(CfgLogicalIO10Output));
            knowTypes.Add(typeof(CSectionContentIOIO10));
            // Removing an entry breaks stored or in-flight messages that contain that type,
            // because they can no longer be deserialized.
            knowTypes.Add(typeof(CRFDeepScanResult));
            knowTypes.Add(typeof(CRFScanFreeResults));
            knowTypes.Add(typeof(CRFScanFreeResult));
            knowTypes.Add(typeof(CfgInputOutputBase));
            knowTypes.Add(typeof(CSectionContentIOB30));
            knowTypes.Add(typeof(CSectionContentAlarmsB30));
            knowTypes.Add(typeof(CInrushEvent));
            knowTypes.Add(typeof(CSectionContentInrushEventsB30));
            knowTypes.Add(typeof(CUnballastingAlarmB30));
            knowTypes.Add(typeof(CSectionContentCOMModuleB30));
            knowTypes.Add(typeof(CEN50160EventLogData));
            knowTypes.Add(typeof(CEN50160EventsStatus));
            knowTypes.Add(typeof(CEN50160EventStatus));
            knowTypes.Add(typeof(CEN50160InrushStatus));
            knowTypes.Add(typeof(CStatusBreakerState));
            knowTypes.Add(typeof(CStatusTripState));
            knowTypes.Add(typeof(CTestALMS16));
            knowTypes.Add(typeof(CTestALMS32));
            knowTypes.Add(typeof(CTestALMU16));
            knowTypes.Add(typeof(CTestALMU32));
            knowTypes.Add(typeof(CAlarmLogs));
            knowTypes.Add(typeof(CAlarmsStatus));
            knowTypes.Add(typeof(CAlarmStatus));
            knowTypes.Add(typeof(CFreqNominal));
            knowTypes.Add(typeof(CLoadType));
            knowTypes.Add(typeof(CNetworkType));
            knowTypes.Add(typeof(CPhaseRotation));
            knowTypes.Add(typeof(CVoltageAdaptor));
            knowTypes.Add(typeof(CTrendConfig));
            knowTypes.Add(typeof(CTrendsConfig));
            knowTypes.Add(typeof(CLoadAvailable));
            knowTypes.Add(typeof(CLoadsAvailable));
            knowTypes.Add(typeof(CMultiFluidAvailable));
            knowTypes.Add(typeof(CMultiFluidsAvailable));
            knowTypes.Add(typeof(CLoadNumber));
            knowTypes.Add(typeof(CLoadNumberParam));
            knowTypes.Add(typeof(CMultiFluidNumber));
            knowTypes.Add(typeof(CInitialInputState));
            knowTypes.Add(typeof(CInitialInputStates));
            knowTypes.Add(typeof(CStatesNumber));
            knowTypes.Add(typeof(CStateAvailable));
            knowTypes.Add(typeof(CStatesAvailable));
            knowTypes.Add(typeof(CStatesStatus));
            knowTypes.Add(typeof(CStateStatus));
            knowTypes.Add(typeof(CTHDType));
            knowTypes.Add(typeof(CMinutes));
            knowTypes.Add(typeof(CRASDeviceType));
            knowTypes.Add(typeof(CHistoryLoadParam));
            knowTypes.Add(typeof(CTimeZone));
            knowTypes.Add(typeof(CAutoDetectionDevice));
            knowTypes.Add(typeof(CAutoDetectionDevices));
            knowTypes.Add(typeof(CConflictedDevice));
            knowTypes.Add(typeof(CAutoDetectedDevice));
            knowTypes.Add(typeof(CBlinkDeviceNM));
            knowTypes.Add(typeof(CSectionContentNetworkATySM));
            knowTypes.Add(typeof(CSectionContentTimersATySpM));
            knowTypes.Add(typeof(CCombinationAlarmG50));
            knowTypes.Add(typeof(CKFactor));
            knowTypes.Add(typeof(CSectionContentHMI));
            knowTypes.Add(typeof(CSectionContentCommunicationD30));
            knowTypes.Add(typeof(CCfgTariff));
            knowTypes.Add(typeof(CSectionContentMultiTariff));
            knowTypes.Add(typeof(CCfgTariffTimeSlot));
            knowTypes.Add(typeof(CCfgSectionContentChildBase));
            knowTypes.Add(typeof(CPropertyDependencyItem));
            knowTypes.Add(typeof(CfgInputA17IN));
            knowTypes.Add(typeof(CSectionContentInputsA17));
            knowTypes.Add(typeof(CSectionContentAutoAddressingRange));
            knowTypes.Add(typeof(CSectionContentSlaveCommunication));
            knowTypes.Add(typeof(CSectionContentAFD));
            knowTypes.Add(typeof(CSectionContentTemperatureInputs));
            knowTypes.Add(typeof(CfgTemperatureInput));
            knowTypes.Add(typeof(CImpulseMeterNM));
            // CAlarmLogs also appears earlier. The repeat changes nothing, because a type that is
            // already known is simply matched again.
            knowTypes.Add(typeof(CAlarmLogs));
            knowTypes.Add(typeof(CAlarmData));
            knowTypes.Add(typeof(CSpecificDataLogBase));
            knowTypes.Add(typeof(CAnalogAlarmSpecificData));
            knowTypes.Add(typeof(CCombinationAlarmSpecificData));
            knowTypes.Add(typeof(CLogicalAlarmSpecificData));
            knowTypes.Add(typeof(CEN50160AlarmSpecificData));
            knowTypes.Add(typeof(CInrushAlarmSpecificData));
            knowTypes.Add(typeof(CSystemAssociationVIAlarmSpecificData));
            knowTypes.Add(typeof(CSystemConflictDetectedSpecificData));
            knowTypes.Add(typeof(CSystemCTDiconnectedAlarmSpecificData));
            knowTypes.Add(typeof(CSystemErrorOnEmailSendingSpecificData));
            knowTypes.Add(typeof(CSystemFTPSpecificData));
            knowTypes.Add(typeof(CSystemMACAddressNotSetSpecificData));
            knowTypes.Add(typeof(CSystemNetRotationAlarmSpecificData));
            knowTypes.Add(typeof(CSystemPrimSettingsAlarmSpecificData));
            knowTypes.Add(typeof(CSystemRTCBackupBatteryAlarmSpecificData));
            knowTypes.Add(typeof(CSystemSlaveNotRespondingSpecificData));
            knowTypes.Add(typeof(CCommonSystemAlarmSpecificData));
            knowTypes.Add(typeof(CReadModbusGenericParam));
            knowTypes.Add(typeof(CSectionContentSlaveSNMP));
            knowTypes.Add(typeof(CSectionContentEthernetD70));
            knowTypes.Add(typeof(CSectionContentSMTPClientD70));
            knowTypes.Add(typeof(CSectionContentSlaveBacnet));
            // New entries go before the return. Each listed type must itself be something
            // DataContractSerializer can build a contract for, because the whole list is imported
            // as known types for this message.
            knowTypes.Add(typeof(CSectionContentSNTPServerD70));

            // The List satisfies the IEnumerable<Type> return type that the KnownType lookup
            // requires.
            return knowTypes;
        }

        #endregion
    }
}
