/*
 * Carries the result of reading services from one device as a data contract message, with DeviceID
 * naming the device and ServicesValue mapping each string key to a CValue reading. The dictionary
 * values are typed only as the base CValue, so the DataContract serializer cannot find their
 * concrete classes by itself. The KnownType attribute therefore names GetKnownTypesForService,
 * which returns the list of classes the serializer will accept in this message's graph. Accept
 * routes the message to the device-service result visitor, and ToString builds a one-line text
 * from the base text, the device ID and a key=value rendering of every dictionary entry.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;
using Ixvetia.Common.Misc.Extensions;

#endregion

namespace Ixvetia.RemoteReading.Message
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Respond to Read a list of services on the device. (When only one service is to be read).
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypesForService")]
    public class ResultReadServiceByName : ResultMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultReadServiceByName"/> class.
        /// </summary>
        public ResultReadServiceByName()
        {
            // Starting with an empty dictionary lets code that builds a result add entries
            // straight away, and lets ToString run on a fresh instance without a null check. The
            // DataContract serializer creates objects without running constructors, so after
            // deserialization this line has not run and the property holds whatever the payload
            // supplied.
            this.ServicesValue = new Dictionary<string, CValue>();
        }

        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        [DataMember]
        public string DeviceID
        {
            // Plain auto property with no checks, so null or empty is accepted. In ToString a null
            // ID is formatted as empty text, giving "Device=::" rather than an exception.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the services values.
        /// </summary>
        [DataMember]
        public IDictionary<string, CValue> ServicesValue
        {
            // The setter is public, so a caller can swap the whole dictionary or set it to null;
            // the constructor's empty dictionary is only a default. Because the declared type is
            // an interface, the DataContract serializer builds a concrete dictionary of its own
            // choice when reading the member. Every value's runtime class must be returned by
            // GetKnownTypesForService, or serialization of that entry fails.
            get;
            set;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // The result chains three parts. With a base text B, device "D1" and one entry whose
            // key is "U" and whose value prints as "230", it reads
            // "B::Device=D1::ServicesType=[U=230]". The bracketed part comes from the private
            // overload below, which is chosen over the inherited parameterless ToString because it
            // takes the dictionary argument.
            return string.Format("{0}::Device={1}::ServicesType=[{2}]", base.ToString(), this.DeviceID, this.ToString(this.ServicesValue));
        }

        /// <summary>
        /// Defines the method to be called when the message is processed by the visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        /// <param name="param">Additionnal parameter.</param>
        /// <returns>
        /// Treatment carried out by the visitor.
        /// </returns>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            // Double dispatch: the general IMessageVisitor is cast to IDeviceServiceResultVisitor
            // so this concrete message reaches its own Visit method, and that method's return
            // value is passed back unchanged. A visitor that does not implement the narrower
            // interface makes the cast throw InvalidCastException before any visit happens.
            return ((IDeviceServiceResultVisitor)visitor).VisitResultReadServiceByName(this, param);
        }
        /// <summary>
        /// Renders the dictionary for the public ToString. It is private and overloads by
        /// parameter, so it does not replace the inherited override and is only reached from the
        /// line above.
        /// </summary>
        private string ToString(IDictionary<string, CValue> dictionary)
        {
            string result = null;
            // Each entry is projected to "key=value" in the dictionary's enumeration order, with
            // the value formatted through its own ToString. A null value gives "U=" because
            // string.Format writes nothing for a null argument. The projected strings are
            // materialized into a list and handed to the list extension with "-" as its argument,
            // which produces the text shown between the brackets. A null dictionary makes the LINQ
            // query throw ArgumentNullException, so ToString then fails as well.
            result = (from kvp in dictionary // I take the list of services in input as a list which I browse
                      select string.Format("{0}={1}", kvp.Key, kvp.Value)).ToList().ToString("-");

            // The value comes straight from the extension call. The null it was first given never
            // reaches the caller, because the assignment above always runs before this return.
            return result;
        }
        /// <summary>
        /// The DataContract serializer calls this method by the name written in the KnownType
        /// attribute, so a rename here must be matched there. The compiler does not check that
        /// string, and a mismatch surfaces only when the serializer first builds this contract. The
        /// method must stay static, take no parameters and return IEnumerable&lt;Type&gt; for the
        /// serializer to accept it.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypesForService()
        {
            // A new list is built on every call, so no list is shared between callers and nothing
            // is cached in this class.
            List<Type> list = new List<Type>();
            // Registering a base class does not make its subclasses known to the serializer. That
            // is why this base and many classes derived from the same section-content family are
            // each added on their own line further down.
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
            // Classes outside the C-prefixed naming pattern are registered the same way, so that
            // values of these classes can also travel in the dictionary.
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
            // The diagnostic types from Rennetix.Services.Diagnostic are listed here so that
            // diagnostic reads can travel in the same message.
            list.Add(typeof(DiagnosticDcs));
            // The rest of the list continues the CValue-related registrations after the diagnostic
            // entry above. Position carries no meaning for the serializer, so a new class can be
            // added anywhere, and appending at the end keeps the list easy to scan.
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
            list.Add(typeof(CSectionContentNetwork));
            list.Add(typeof(CSectionContentInputECI));
            list.Add(typeof(DiagPolling));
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
            // These network-section variants are listed one by one even though their names share a
            // stem. The serializer matches the exact runtime class of each object, so it does not
            // infer one variant from another or from a shared base.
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
            // Pulse-output configuration classes are registered next to the section classes that
            // hold them. Known types given on this message apply while its object graph is
            // serialized, so a class that appears only inside another value, and never directly as
            // a dictionary value, still has to be covered by this list.
            list.Add(typeof(CfgPulseOutput));
            list.Add(typeof(CfgPulseOutputA20v2));
            list.Add(typeof(CfgPulseOutputA10A20));
            list.Add(typeof(CfgPulseOutputA17));
            list.Add(typeof(CfgPulseOutputA4060));
            list.Add(typeof(CfgPulseOutputE53));
            list.Add(typeof(CSectionContentPulseOutputs));
            list.Add(typeof(CSectionContentPulseOutputsA10));
            list.Add(typeof(CSectionContentPulseOutputsA17));
            list.Add(typeof(CSectionContentPulseOutputsA20v2));
            list.Add(typeof(CSectionContentPulseOutputsA20v3));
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
            // Any class added here must have a data contract name and namespace that differ from
            // every other class in the list. Two distinct classes sharing one contract name make
            // the serializer reject the contract.
            list.Add(typeof(CDiagnosticEvent));
            list.Add(typeof(CDiagnosticEvents));
            list.Add(typeof(CSectionContentCommunicationATySP));
            list.Add(typeof(CfgPulseOutputA20v3));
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
            // Registration here only lets the serializer accept these runtime classes. The classes
            // still need their own data contract markup for their members to be written and read.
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
            list.Add(typeof(CLoadCurve));
            list.Add(typeof(CSectionContentLoadCurves));
            list.Add(typeof(CSectionContentLoadDefinitionNewA40));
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
            list.Add(typeof(CHistoryLoadParam));
            list.Add(typeof(CRASDeviceType));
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
            // Shared base classes for child section content and their helper items are included
            // alongside the concrete sections. This covers members whose declared type is a base
            // class rather than the concrete type they hold.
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
            list.Add(typeof(CAlarmLogs));
            list.Add(typeof(CAlarmData));
            // The alarm-log base class is listed together with each specific-data subclass below
            // it. A log entry whose runtime class is missing from this list fails to serialize
            // even when its base class is present.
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
            // Later registrations follow the same rule as the rest of the list. Each concrete
            // class that can appear in the message, directly or nested, gets one Add call.
            list.Add(typeof(CBooleanAlarm));
            list.Add(typeof(CCombinationAlarmDirisDigiware));
            list.Add(typeof(CSectionContentOverview));
            list.Add(typeof(CfgPulseOutputNewA10A20));
            list.Add(typeof(CValueAG));
            list.Add(typeof(CValueList));
            // The list is returned as IEnumerable<Type>, and the serializer reads it as the set of
            // extra classes it may meet while handling this message.
            return list;
        }
    }
}
