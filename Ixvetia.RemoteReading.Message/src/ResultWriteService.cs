/*
 * Serializable message holding a device identifier and a string-keyed dictionary of CValue
 * entries, plus the known-type list the data-contract serializer needs for the concrete classes
 * placed in that dictionary. The serializer calls GetKnownTypesForService, named in the KnownType
 * attribute, to learn which runtime types it may write or read in place of a declared type.
 * Consumers process an instance by calling Accept with a visitor that must implement
 * IDeviceServiceResultVisitor, which routes to VisitResultWriteService. The constructor gives new
 * instances an empty dictionary, but deserialization bypasses it, so a received message's
 * dictionary comes only from the payload.
 */
namespace Ixvetia.RemoteReading.Message
{
    using Rennetix.Services;
    using Rennetix.Services.Diagnostic;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// DataContract with no Name or Namespace takes the wire contract name from the class name and
    /// its CLR namespace, so renaming or moving the class breaks exchange with peers built from the
    /// old contract. KnownType refers by string to the static method below and the serializer finds
    /// it by reflection, so the string must match the method name exactly, or building the contract
    /// throws InvalidDataContractException.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypesForService")]
    public class ResultWriteService : ResultMessage
    {
        /// <summary>
        /// Runs only for instances built in code: DataContractSerializer creates objects without
        /// calling any constructor, so this initialization does not happen on the receiving side.
        /// </summary>
        public ResultWriteService() : base()
        {
            // Starting with an empty dictionary lets senders add entries at once without a null
            // check. A received message whose payload omits ServicesValue keeps it null instead.
            ServicesValue = new Dictionary<string, CValue>();
        }

        /// <summary>
        /// Serialized under the element name DeviceID, taken from the property name, so renaming
        /// the property changes the wire format. It stays null unless set, since the constructor
        /// leaves it alone.
        /// </summary>
        [DataMember]
        public string DeviceID { get; set; }
        /// <summary>
        /// Declared as the interface, so deserialization fills it with a Dictionary of the same key
        /// and value types. Each entry is written as a key/value pair; when a value's runtime type
        /// is not CValue itself, the serializer records that type on the wire and requires it to be
        /// a known type, which GetKnownTypesForService supplies. The Dictionary created by the
        /// constructor throws ArgumentException if Add is given a key already present.
        /// </summary>
        [DataMember]
        public IDictionary<string, CValue> ServicesValue { get; set; }

        /// <summary>
        /// Second half of a double dispatch: the caller passes any IMessageVisitor, and this
        /// override chooses VisitResultWriteService so the visitor handles the concrete type
        /// without type tests. param is passed through untouched, and the visitor's return value
        /// becomes this method's result.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            // Direct cast rather than 'as': a visitor lacking IDeviceServiceResultVisitor throws
            // InvalidCastException here, while a null visitor passes the cast and then fails with
            // NullReferenceException on the next line.
            IDeviceServiceResultVisitor v = (IDeviceServiceResultVisitor)visitor;
            // Passing this gives the visitor the instance itself, so any change it makes to
            // DeviceID or ServicesValue is seen by the caller.
            return v.VisitResultWriteService(this, param);
        }

        /// <summary>
        /// Must stay static, parameterless and returning IEnumerable of Type, because the
        /// serializer invokes it by reflection through the name in the KnownType attribute. Each
        /// listed type becomes acceptable wherever an object of a broader declared type appears in
        /// this message's object graph, such as the CValue values of ServicesValue.
        /// </summary>
        public static IEnumerable<System.Type> GetKnownTypesForService()
        {
            // A new list is built on every call, so a caller that changes the returned list does
            // not affect later calls.
            List<System.Type> types = new List<System.Type>();
            // The serializer matches the exact runtime type, so every concrete class that can be
            // stored must have its own entry; listing a base class does not cover classes derived
            // from it. A missing entry makes serialization throw SerializationException, saying
            // the type was not expected.
            types.Add(typeof(CS));
            types.Add(typeof(CHistoricalOfCutOffMgr));
            types.Add(typeof(CEr));
            types.Add(typeof(CBillingCounter));
            types.Add(typeof(CTimeCounter));
            types.Add(typeof(CInterHarmonicsTension));
            types.Add(typeof(CP));
            types.Add(typeof(CPMinMax));
            types.Add(typeof(CHistoryEvent));
            types.Add(typeof(CEvent));
            types.Add(typeof(CVoltageCutoffEvent));
            types.Add(typeof(CStates));
            types.Add(typeof(CQ));
            types.Add(typeof(CImpulseCounter));
            types.Add(typeof(CHistory));
            types.Add(typeof(CBasicAlarm));
            types.Add(typeof(CHarmonicRanks));
            types.Add(typeof(CHistoryPower));
            types.Add(typeof(CTempratures));
            types.Add(typeof(CResetService));
            types.Add(typeof(CHistoryParam));
            types.Add(typeof(CInputMeterValuesHistoryParam));
            types.Add(typeof(CI));
            types.Add(typeof(CVoltageUnbalance));
            types.Add(typeof(CProductSerialNum));
            types.Add(typeof(CHistoValue));
            types.Add(typeof(CPowerOffEvent));
            types.Add(typeof(CpF));
            types.Add(typeof(CBillingCountersMgr));
            types.Add(typeof(CFreq));
            types.Add(typeof(CFreqMinMax));
            types.Add(typeof(CU));
            types.Add(typeof(CEs));
            types.Add(typeof(CHistoricalOfVoltageEvents));
            types.Add(typeof(CActiveEnergyMeter));
            // Both peers have to carry the same set: a type listed only on the sending side lets
            // the message be written, but the receiver then fails to deserialize the unknown type
            // name.
            types.Add(typeof(EnumValue));
            types.Add(typeof(CUMinMax));
            types.Add(typeof(CHistoricalOfVoltageEventsMgr));
            types.Add(typeof(CE));
            types.Add(typeof(CAlarmInProgress));
            types.Add(typeof(CResetServices));
            types.Add(typeof(CDateTime));
            types.Add(typeof(CTotalValueCount));
            types.Add(typeof(CMeterValue));
            types.Add(typeof(CTHD));
            types.Add(typeof(CHistoricalOfAlarms));
            types.Add(typeof(CEN50160_Events));
            types.Add(typeof(COneShot));
            types.Add(typeof(COnOff));
            types.Add(typeof(CVoltageSagSwellEvent));
            types.Add(typeof(CVoltageSwellEvent));
            types.Add(typeof(CHistoryInputMeters));
            // Comes from Rennetix.Services.Diagnostic, which is why that namespace is imported.
            types.Add(typeof(DiagnosticDcs));
            types.Add(typeof(CIMinMax));
            types.Add(typeof(CPhi));
            types.Add(typeof(CQMinMax));
            types.Add(typeof(CDeviceId));
            types.Add(typeof(CState));
            types.Add(typeof(CEN50160_Event));
            types.Add(typeof(CPower));
            types.Add(typeof(CpFMinMax));
            types.Add(typeof(CFlicker));
            types.Add(typeof(COverrunInProgress));
            types.Add(typeof(CMeters));
            types.Add(typeof(CImpulseCountersMgr));
            types.Add(typeof(CTemprature));
            types.Add(typeof(CAlarmEvent));
            types.Add(typeof(CActiveEnergyMeters));
            types.Add(typeof(CBasicAlarms));
            types.Add(typeof(CEN50160EventCurves));
            types.Add(typeof(CHistoricalOfP));
            types.Add(typeof(CMeter));
            types.Add(typeof(CPowerOnEvent));
            types.Add(typeof(CSMinMax));
            types.Add(typeof(CVoltageSagEvent));
            types.Add(typeof(CHistoryTemprature));
            types.Add(typeof(CHistoryIUV));
            // Several entries share a prefix and differ only by suffix. Each is a separate class
            // to the serializer and needs its own line, even when they share a common base.
            types.Add(typeof(CSectionContentNetwork));
            types.Add(typeof(CSectionContentInputECI));
            types.Add(typeof(DiagPolling));
            types.Add(typeof(CVersion));
            types.Add(typeof(CEa));
            types.Add(typeof(CTHDMinMax));
            types.Add(typeof(CElectricalParameter));
            types.Add(typeof(CProductInfo));
            types.Add(typeof(CThresholdAlarms));
            types.Add(typeof(CThresholdAlarm));
            types.Add(typeof(CCustomAlarms));
            types.Add(typeof(CCustomAlarm));
            types.Add(typeof(COutputStates));
            types.Add(typeof(COutputState));
            types.Add(typeof(CInitialOutputStates));
            types.Add(typeof(CInitialOutputState));
            types.Add(typeof(CImpulseMeter));
            types.Add(typeof(CImpulseMeters));
            types.Add(typeof(CAnalogicOutput));
            types.Add(typeof(CAnalogicOutputs));
            // Order within the list has no effect, since the serializer looks up known types by
            // contract name and namespace, so new entries can go anywhere in the list.
            types.Add(typeof(CSectionContentNetworkWithVT));
            types.Add(typeof(CSectionContentNetworkA10));
            types.Add(typeof(CSectionContentNetworkA17));
            types.Add(typeof(CSectionContentNetworkA20v2));
            types.Add(typeof(CSectionContentNetworkA20v3));
            types.Add(typeof(CSectionContentNetworkA40v2));
            types.Add(typeof(CSectionContentNetworkA40v3));
            types.Add(typeof(CSectionContentNetworkA60));
            types.Add(typeof(CSectionContentNetworkA80));
            types.Add(typeof(CSectionContentNetworkCountis));
            types.Add(typeof(CSectionContentNetworkCountisE43));
            types.Add(typeof(CSectionContentNetworkRetrofit));
            types.Add(typeof(CSectionContentNetworkA10R));
            types.Add(typeof(CSectionContentNetworkA20R));
            types.Add(typeof(CSectionContentNetworkA40R));
            types.Add(typeof(CSectionContentNetworkA60R));
            types.Add(typeof(CSectionContentNetworkCountisE53R));
            types.Add(typeof(CSectionContentRCMTrippingCurveA80));
            types.Add(typeof(CRCMTrippingCurvePointA80));
            types.Add(typeof(CSectionContentRCMGeneralSettingsA80));
            types.Add(typeof(CSectionContentRCMOutputsA80));
            types.Add(typeof(CSectionContentRCMOutputA80));
            types.Add(typeof(CSectionContentRCMInputA80));
            types.Add(typeof(CSectionContentRCMSignificantVariationA80));
            types.Add(typeof(CSectionContentMeasurementWithFUV));
            types.Add(typeof(CSectionContentMeasurementA10));
            types.Add(typeof(CSectionContentMeasurementA17));
            types.Add(typeof(CSectionContentMeasurementA20v2));
            types.Add(typeof(CSectionContentMeasurementA20v3));
            types.Add(typeof(CSectionContentMeasurementA40v2));
            types.Add(typeof(CSectionContentMeasurementA40v3));
            types.Add(typeof(CSectionContentMeasurementA60));
            types.Add(typeof(CSectionContentMeasurementA80));
            types.Add(typeof(CSectionContentMeasurementCountis));
            types.Add(typeof(CSectionContentMeasurementCountisE53));
            // For any addition, two different classes in this list must not end up with the same
            // data contract name and namespace, or the serializer rejects the whole set when it
            // builds the contract.
            types.Add(typeof(CSaveConfiguration));
            types.Add(typeof(CfgPulseOutput));
            types.Add(typeof(CfgPulseOutputA20v2));
            types.Add(typeof(CfgPulseOutputA10A20));
            types.Add(typeof(CfgPulseOutputA17));
            types.Add(typeof(CfgPulseOutputA4060));
            types.Add(typeof(CfgPulseOutputE53));
            types.Add(typeof(CSectionContentPulseOutputs));
            types.Add(typeof(CSectionContentPulseOutputsA10));
            types.Add(typeof(CSectionContentPulseOutputsA17));
            types.Add(typeof(CSectionContentPulseOutputsA20v2));
            types.Add(typeof(CSectionContentPulseOutputsA20v3));
            types.Add(typeof(CSectionContentPulseOutputsA40v2));
            types.Add(typeof(CSectionContentPulseOutputsA40v3));
            types.Add(typeof(CSectionContentPulseOutputsA60));
            types.Add(typeof(CSectionContentPulseOutputsE53));
            types.Add(typeof(CSectionContentQualityEvents));
            types.Add(typeof(CSectionContentQualityEventsA40v2));
            types.Add(typeof(CSectionContentQualityEventsA40v3));
            types.Add(typeof(CSectionContentQualityEventsA6080));
            types.Add(typeof(CSectionContentQualityEventsA60));
            types.Add(typeof(CSectionContentQualityEventsA80));
            types.Add(typeof(CSectionContentCommunicationA40v2));
            types.Add(typeof(CSectionContentCommunicationA40v3));
            types.Add(typeof(CSectionContentCommunicationA60));
            types.Add(typeof(CSectionContentCommunicationA80));
            types.Add(typeof(CSectionContentModbusConfigE03E04));
            // An entry is needed for classes that sit in a slot whose declared type is broader
            // than the class itself. A class only ever stored under its own declared member type
            // is already known to the serializer through that member.
            types.Add(typeof(CfgOutputAlarm));
            types.Add(typeof(CfgOutputAlarmA40v2));
            types.Add(typeof(CfgOutputAlarmA40v3));
            types.Add(typeof(CfgOutputAlarmA60));
            types.Add(typeof(CSectionContentOutputAlarms));
            types.Add(typeof(CSectionContentOutputAlarmsA40v2));
            types.Add(typeof(CSectionContentOutputAlarmsA40v3));
            types.Add(typeof(CSectionContentOutputAlarmsA60));
            types.Add(typeof(CfgAnalogicalOutput));
            types.Add(typeof(CfgAnalogicalOutputA4060));
            types.Add(typeof(CSectionContentAnalogicalOutputs));
            types.Add(typeof(CSectionContentAnalogicalOutputsA40v2));
            types.Add(typeof(CSectionContentAnalogicalOutputsA40v3));
            types.Add(typeof(CSectionContentAnalogicalOutputsA60));
            types.Add(typeof(CAnalogicalInputPointECI));
            types.Add(typeof(CTariffInProgress));
            types.Add(typeof(CSwitchPosition));
            types.Add(typeof(CSwitchPriority));
            types.Add(typeof(CSwitchOperatingMode));
            types.Add(typeof(CSwitchCommand));
            types.Add(typeof(CSwitchTestInProgress));
            types.Add(typeof(CSwitchSource1State));
            types.Add(typeof(CSwitchSource2State));
            types.Add(typeof(CSwitchProductAvailability));
            types.Add(typeof(CSwitchFaultSummary));
            types.Add(typeof(CSectionContentLoadPowerMonitoring));
            types.Add(typeof(CSwitchReady));
            types.Add(typeof(CfgVoltageThreshold));
            types.Add(typeof(CSectionContentVoltageThresholdAtys));
            types.Add(typeof(CSectionContentNetworkATyS));
            types.Add(typeof(CSectionContentTimersATyS));
            types.Add(typeof(CfgInput));
            types.Add(typeof(CSectionContentInputsATyS));
            types.Add(typeof(CfgOutput));
            types.Add(typeof(CSectionContentOutputsATyS));
            types.Add(typeof(CfgEngineExerciser));
            types.Add(typeof(CSectionContentEngineExerciser));
            types.Add(typeof(CCounter));
            types.Add(typeof(CDiagnosticEvent));
            types.Add(typeof(CDiagnosticEvents));
            types.Add(typeof(CPlugNumberParam));
            types.Add(typeof(COutputStatus));
            types.Add(typeof(CReadProtocol));
            types.Add(typeof(CReadSNMPProtocolParam));
            // Listing a type also brings in the declared types of its own data members
            // automatically. Subclasses used polymorphically inside it are not brought in and
            // still need entries here.
            types.Add(typeof(CGenericValue));
            types.Add(typeof(CBaseEvent));
            types.Add(typeof(CEvents));
            types.Add(typeof(CSectionContentCommunicationATySP));
            types.Add(typeof(CfgPulseOutputA20v3));
            types.Add(typeof(CSectionContentModbusBCMS));
            types.Add(typeof(CSectionContentSNMPBCMS));
            types.Add(typeof(CSectionContentBranchArchitectureBCMS));
            types.Add(typeof(CSectionContentVoltageArchitectureBCMS));
            types.Add(typeof(CSectionContentMainBreakerBCMS));
            types.Add(typeof(CBCMSAlarm));
            types.Add(typeof(CSectionContentAlarmsBCMS));
            types.Add(typeof(CBranchCircuit));
            types.Add(typeof(CSectionContentBranchCircuitBCMS));
            types.Add(typeof(CReadCommandProtocolParam));
            types.Add(typeof(CString));
            types.Add(typeof(CObject));
            types.Add(typeof(CChannelNumberList));
            types.Add(typeof(CCount));
            types.Add(typeof(CValueList));
            types.Add(typeof(CChannelNumber));
            types.Add(typeof(CSectionContentDummy));
            types.Add(typeof(CSectionContentNetworkB30));
            types.Add(typeof(CSectionContentNetworkI35DC));
            types.Add(typeof(CSectionContentQualityEventsB30));
            types.Add(typeof(CSectionContentMeasurementB30));
            types.Add(typeof(CSectionContentCommunicationB30));
            types.Add(typeof(CSectionContentLoadDefinitionB30));
            types.Add(typeof(CLoadDefinition));
            types.Add(typeof(CLoadDefinitionB30));
            types.Add(typeof(CCTDefinition));
            types.Add(typeof(CLoadCurve));
            types.Add(typeof(CSectionContentLoadDefinitionNewA40));
            types.Add(typeof(CSectionContentLoadCurves));
            types.Add(typeof(CValueRecording));
            types.Add(typeof(CSectionContentValuesRecording));
            types.Add(typeof(CSectionContentProductIdentB30));
            types.Add(typeof(CSectionContentEthernetG50));
            types.Add(typeof(CSectionContentSNTPServerG50));
            types.Add(typeof(CSectionContentMeasurementUHead));
            types.Add(typeof(CSectionContentMeasurementIHead));
            types.Add(typeof(CSectionContentSMTPClientG50));
            types.Add(typeof(CSectionContentSNTPTopSynchrosG50));
            types.Add(typeof(CAnalogAlarmB30));
            types.Add(typeof(CLogicalAlarmB30));
            types.Add(typeof(CCombinationAlarmB30));
            types.Add(typeof(CCombinationAlarmIO20));
            types.Add(typeof(CCombinationAlarmNewA40));
            // Every typeof here is resolved when the method runs, so each referenced class must be
            // in an assembly available to any process that serializes or deserializes this
            // message.
            types.Add(typeof(CAlarmB30));
            types.Add(typeof(CSystemAlarmB30));
            types.Add(typeof(CEN50160AlarmB30));
            types.Add(typeof(CInrushAlarmB30));
            types.Add(typeof(CSectionContentRFG50));
            types.Add(typeof(CTestMail));
            types.Add(typeof(CSectionContentLoadCurvesI35));
            types.Add(typeof(CSectionContentValuesRecordingI35));
            types.Add(typeof(CAnalogAlarmEE100));
            types.Add(typeof(CCombinationAlarmEE100));
            types.Add(typeof(CCombinationAlarmI45));
            types.Add(typeof(CfgLogicalInput));
            types.Add(typeof(CfgLogicalOutput));
            types.Add(typeof(CfgAnalogInput));
            types.Add(typeof(CfgAnalogIO20Input));
            types.Add(typeof(CfgAnalogOutput));
            types.Add(typeof(CfgLogicalIO10Input));
            types.Add(typeof(LogicalIOFunction));
            types.Add(typeof(CfgLogicalIO10Output));
            types.Add(typeof(CfgLogicalNewA40Output));
            types.Add(typeof(CSectionContentIOIO10));
            types.Add(typeof(CRFDeepScanResult));
            types.Add(typeof(CRFScanFreeResults));
            types.Add(typeof(CRFScanFreeResult));
            // As with every entry, listing this class covers only instances of exactly this type,
            // not classes derived from it, which need their own entries.
            types.Add(typeof(CfgInputOutputBase));
            types.Add(typeof(CSectionContentIOB30));
            types.Add(typeof(CSectionContentAlarmsB30));
            types.Add(typeof(CInrushEvent));
            types.Add(typeof(CSectionContentInrushEventsB30));
            types.Add(typeof(CUnballastingAlarmB30));
            types.Add(typeof(CSectionContentCOMModuleB30));
            types.Add(typeof(CEN50160EventLogData));
            types.Add(typeof(CEN50160EventsStatus));
            types.Add(typeof(CEN50160EventStatus));
            types.Add(typeof(CEN50160InrushStatus));
            types.Add(typeof(CStatusBreakerState));
            types.Add(typeof(CStatusTripState));
            types.Add(typeof(CTestALMS16));
            types.Add(typeof(CTestALMS32));
            types.Add(typeof(CTestALMU16));
            types.Add(typeof(CTestALMU32));
            types.Add(typeof(CAlarmLogs));
            types.Add(typeof(CAlarmsStatus));
            types.Add(typeof(CAlarmStatus));
            types.Add(typeof(CFreqNominal));
            types.Add(typeof(CLoadType));
            types.Add(typeof(CNetworkType));
            types.Add(typeof(CPhaseRotation));
            types.Add(typeof(CVoltageAdaptor));
            types.Add(typeof(CTrendConfig));
            types.Add(typeof(CTrendsConfig));
            types.Add(typeof(CLoadAvailable));
            types.Add(typeof(CLoadsAvailable));
            types.Add(typeof(CMultiFluidAvailable));
            types.Add(typeof(CMultiFluidsAvailable));
            types.Add(typeof(CLoadNumber));
            types.Add(typeof(CLoadNumberParam));
            types.Add(typeof(CMultiFluidNumber));
            types.Add(typeof(CInitialInputState));
            types.Add(typeof(CInitialInputStates));
            types.Add(typeof(CStatesNumber));
            types.Add(typeof(CStateAvailable));
            types.Add(typeof(CStatesAvailable));
            types.Add(typeof(CStatesStatus));
            types.Add(typeof(CStateStatus));
            types.Add(typeof(CTHDType));
            types.Add(typeof(CMinutes));
            types.Add(typeof(CRASDeviceType));
            types.Add(typeof(CHistoryLoadParam));
            types.Add(typeof(CTimeZone));
            types.Add(typeof(CAutoDetectionDevice));
            types.Add(typeof(CAutoDetectionDevices));
            types.Add(typeof(CConflictedDevice));
            // When a new class is added to the value model, it needs a line here before any
            // message can carry it through ServicesValue.
            types.Add(typeof(CAutoDetectedDevice));
            types.Add(typeof(CBlinkDeviceNM));
            types.Add(typeof(CSectionContentNetworkATySM));
            types.Add(typeof(CSectionContentTimersATySpM));
            types.Add(typeof(CCombinationAlarmG50));
            types.Add(typeof(CKFactor));
            types.Add(typeof(CSectionContentHMI));
            types.Add(typeof(CSectionContentCommunicationD30));
            types.Add(typeof(CCfgTariff));
            types.Add(typeof(CSectionContentMultiTariff));
            types.Add(typeof(CCfgTariffTimeSlot));
            types.Add(typeof(CCfgSectionContentChildBase));
            types.Add(typeof(CPropertyDependencyItem));
            types.Add(typeof(CfgInputA17IN));
            types.Add(typeof(CSectionContentInputsA17));
            types.Add(typeof(CSectionContentAutoAddressingRange));
            types.Add(typeof(CSectionContentSlaveCommunication));
            types.Add(typeof(CSectionContentAFD));
            types.Add(typeof(CSectionContentTemperatureInputs));
            types.Add(typeof(CfgTemperatureInput));
            types.Add(typeof(CImpulseMeterNM));
            types.Add(typeof(CAlarmLogs));
            types.Add(typeof(CAlarmData));
            // Known types from this list apply across the whole graph, so a listed class whose
            // members hold further polymorphic values relies on this same list for those values
            // too.
            types.Add(typeof(CSpecificDataLogBase));
            types.Add(typeof(CAnalogAlarmSpecificData));
            types.Add(typeof(CCombinationAlarmSpecificData));
            types.Add(typeof(CLogicalAlarmSpecificData));
            types.Add(typeof(CEN50160AlarmSpecificData));
            types.Add(typeof(CInrushAlarmSpecificData));
            types.Add(typeof(CSystemAssociationVIAlarmSpecificData));
            types.Add(typeof(CSystemConflictDetectedSpecificData));
            types.Add(typeof(CSystemCTDiconnectedAlarmSpecificData));
            types.Add(typeof(CSystemErrorOnEmailSendingSpecificData));
            types.Add(typeof(CSystemFTPSpecificData));
            types.Add(typeof(CSystemMACAddressNotSetSpecificData));
            types.Add(typeof(CSystemNetRotationAlarmSpecificData));
            types.Add(typeof(CSystemPrimSettingsAlarmSpecificData));
            types.Add(typeof(CSystemRTCBackupBatteryAlarmSpecificData));
            types.Add(typeof(CSystemSlaveNotRespondingSpecificData));
            types.Add(typeof(CCommonSystemAlarmSpecificData));
            types.Add(typeof(CSectionContentSlaveSNMP));
            types.Add(typeof(CSectionContentEthernetD70));
            types.Add(typeof(CSectionContentSMTPClientD70));
            types.Add(typeof(CSectionContentSlaveBacnet));
            types.Add(typeof(CSectionContentSNTPServerD70));
            types.Add(typeof(CSectionContentSNTPServerNewA40));
            types.Add(typeof(CSectionContentProfibus));
            types.Add(typeof(CfgProfibusModuleItem));
            // A type missing from this list does not fail at compile time. The problem shows only
            // at run time, when a message holding an instance of it is serialized or deserialized.
            types.Add(typeof(CCalibrateCTValues));
            types.Add(typeof(CSectionContentLoadCurvesI35DC));
            types.Add(typeof(CLoadCurveDC));
            types.Add(typeof(CSectionContentMeasurementNewA40));
            types.Add(typeof(CfgPulseOutputNewA10A20));
            types.Add(typeof(CSectionContentHMINewA40));
            types.Add(typeof(CCombinationAlarmDC));
            types.Add(typeof(CLoadDefinitionCountisDigiware));
            types.Add(typeof(CSectionContentLoadDefinitionCountisDigiware));
            types.Add(typeof(CSectionContentLedConfigurationCountisDigiware));
            types.Add(typeof(CBooleanAlarm));
            types.Add(typeof(CCombinationAlarmDirisDigiware));
            types.Add(typeof(CSectionContentOverview));
            types.Add(typeof(CfgPulseOutputNewA10A20));
            // The list itself is returned, typed as the interface; the serializer only enumerates
            // it and merges its entries into the known types for this message's graph.
            return types;
        }
    }
}
