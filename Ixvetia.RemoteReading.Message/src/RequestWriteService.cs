/*
 * A data-contract request message that carries a device identifier, a list of CValue objects and a
 * dictionary of named parameter objects to a visitor's VisitRequestWriteService handler. The list
 * items and the dictionary values are polymorphic, so the class points the serializer at
 * GetKnownTypesForService for the runtime types allowed inside them. A value whose type is missing
 * from that list cannot be written or read back. ToString renders the device and the value list,
 * and Accept gives the double dispatch used by the message visitors.
 */
using Rennetix.Services;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.RemoteReading.Dto;

namespace Ixvetia.RemoteReading.Message
{
    /// <summary>
    /// Naming the method as a string binds the contract to GetKnownTypesForService at run time.
    /// DataContractSerializer finds it by reflection when it builds the contract, so renaming or
    /// removing the method still compiles but fails on first serialization. The extra types are
    /// needed because ServicesValue holds CValue-derived objects and ServicesParameters holds plain
    /// objects, and the serializer only accepts a runtime type it has been told about.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypesForService")]
    public class RequestWriteService : RequestMessage
    {
        #region constructor

        /// <summary>
        /// Starts with an empty list, so a message built here can be filled with Add at once.
        /// DataContractSerializer does not run constructors when it reads a message, so this
        /// initialisation does not apply to received instances.
        /// </summary>
        public RequestWriteService()
        {
            ServicesValue = new List<CValue>();
        }

        /// <summary>
        /// Passes the client to RequestMessage and leaves both ServicesValue and ServicesParameters
        /// unset. Callers using this overload assign the list themselves before adding values to
        /// it.
        /// </summary>
        public RequestWriteService(ClientDto client)
            : base(client)
        {
        }

        #endregion

        /// <summary>
        /// Check existance of the device
        /// </summary>
        [DataMember]
        public string DeviceID { get; set; }

        /// <summary>
        /// Liste des noms des service ayant pour valeur, la valeur demandée
        /// </summary>
        [DataMember]
        public List<CValue> ServicesValue { get; set; }

        /// <summary>
        /// Liste des paramètres des services ayant pour valeur, la valeur demandée
        /// </summary>
        [DataMember]
        public IDictionary<string, object> ServicesParameters { get; set; }


        /// <summary>
        /// ServicesParameters is left out of the text. Each CValue is rendered through its own
        /// ToString. For DeviceID "D1" and two values printing as "a" and "b", the tail reads
        /// "::Device=D1::ServiceValue=[a, b]", placed after whatever base.ToString() returns.
        /// </summary>
        public override string ToString()
        {
            // ServicesValue may be null, for example after the client constructor or after a
            // payload that omitted the member; the list is then printed as empty. Items are
            // joined so that their values appear rather than the list type name.
            return string.Format("{0}::Device={1}::ServiceValue=[{2}]", base.ToString(), DeviceID, ServicesValue == null ? string.Empty : string.Join(", ", ServicesValue));
        }

        /// <summary>
        /// Second half of a double dispatch: the caller holds a general IMessageVisitor, and this
        /// override picks the write handler. The handler gets this message and param unchanged, and
        /// its result is returned as is.
        /// </summary>
        public override object Accept(IMessageVisitor visitor, object param)
        {
            // The cast throws InvalidCastException when the visitor does not also implement
            // IDeviceServiceRequestVisitor.
            return ((IDeviceServiceRequestVisitor)visitor).VisitRequestWriteService(this, param);
        }

		/// <summary>
		/// KnownTypeAttribute(string) accepts this method only while it stays static, takes no
		/// parameters and returns IEnumerable&lt;Type&gt;. The serializer needs the set of types,
		/// not their order, so Add calls can be moved freely. A new type whose instances may go
		/// into ServicesValue or into a ServicesParameters value needs a line here, or messages
		/// carrying it fail with a SerializationException.
		/// </summary>
		public static IEnumerable<System.Type> GetKnownTypesForService()
		{
            // A new list is built on every call, so nothing added to one result is seen by a later
            // caller.
            List<System.Type> types = new List<System.Type>();

            // Configuration section contents. Listing a base type does not make the types derived
            // from it known, so the base class and every concrete section class need their own
            // entry.
            types.Add(typeof(Rennetix.Services.CCfgSectionContentBase));
            types.Add(typeof(Rennetix.Services.CAvailableCfgSections));
            types.Add(typeof(Rennetix.Services.CSectionContentNetwork));
            types.Add(typeof(Rennetix.Services.CSectionContentInputsECI));
            types.Add(typeof(Rennetix.Services.CSectionContentInputAdvancedECI));
            types.Add(typeof(Rennetix.Services.CSectionContentOutputECI));
            types.Add(typeof(Rennetix.Services.CSectionContentAnalogicalInputsECI));
            types.Add(typeof(Rennetix.Services.CSectionContentEventsECI));
            types.Add(typeof(Rennetix.Services.CSectionContentHMIECI));
            types.Add(typeof(Rennetix.Services.CAnalogicalInputPointECI));

            // A type needs an entry whenever an instance of it may end up in ServicesValue or as a
            // ServicesParameters value. This includes objects nested inside those values in a
            // member declared as a base class or as object, because known types given on the root
            // message apply across its whole object graph.
            types.Add(typeof(Rennetix.Services.CS));
            types.Add(typeof(Rennetix.Services.CHistoricalOfCutOffMgr));
            types.Add(typeof(Rennetix.Services.CEr));
            types.Add(typeof(Rennetix.Services.CBillingCounter));
            types.Add(typeof(Rennetix.Services.CTimeCounter));
            types.Add(typeof(Rennetix.Services.CInterHarmonicsTension));
            types.Add(typeof(Rennetix.Services.CP));
            types.Add(typeof(Rennetix.Services.CPMinMax));
            types.Add(typeof(Rennetix.Services.CHistoryEvent));
            types.Add(typeof(Rennetix.Services.CEvent));
            types.Add(typeof(Rennetix.Services.CVoltageCutoffEvent));
            types.Add(typeof(Rennetix.Services.CStates));
            types.Add(typeof(Rennetix.Services.CQ));
            types.Add(typeof(Rennetix.Services.CImpulseCounter));
            types.Add(typeof(Rennetix.Services.CHistory));
            types.Add(typeof(Rennetix.Services.CBasicAlarm));
            types.Add(typeof(Rennetix.Services.CHarmonicRanks));
            types.Add(typeof(Rennetix.Services.CHistoryPower));
            types.Add(typeof(Rennetix.Services.CTempratures));
            // Reset service types are registered like the read values. The serializer makes no
            // difference between requests and results, only between listed and unlisted runtime
            // types.
            types.Add(typeof(Rennetix.Services.CResetService));
            types.Add(typeof(Rennetix.Services.CHistoryParam));
            types.Add(typeof(Rennetix.Services.CInputMeterValuesHistoryParam));
            types.Add(typeof(Rennetix.Services.CI));
            types.Add(typeof(Rennetix.Services.CVoltageUnbalance));
            types.Add(typeof(Rennetix.Services.CProductSerialNum));
            types.Add(typeof(Rennetix.Services.CHistoValue));
            types.Add(typeof(Rennetix.Services.CPowerOffEvent));
            types.Add(typeof(Rennetix.Services.CpF));
            types.Add(typeof(Rennetix.Services.CBillingCountersMgr));
            types.Add(typeof(Rennetix.Services.CFreq));
            types.Add(typeof(Rennetix.Services.CFreqMinMax));
            // Short entries here and further down count the same as the long ones. Each becomes a
            // separate contract name that the reader must resolve from this list.
            types.Add(typeof(Rennetix.Services.CU));
            types.Add(typeof(Rennetix.Services.CEs));
            types.Add(typeof(Rennetix.Services.CHistoricalOfVoltageEvents));
            types.Add(typeof(Rennetix.Services.CActiveEnergyMeter));
            types.Add(typeof(Rennetix.Services.EnumValue));
            types.Add(typeof(Rennetix.Services.CUMinMax));
            types.Add(typeof(Rennetix.Services.CHistoricalOfVoltageEventsMgr));
            types.Add(typeof(Rennetix.Services.CE));
            types.Add(typeof(Rennetix.Services.CAlarmInProgress));
            types.Add(typeof(Rennetix.Services.CResetServices));
            // For example, a ServicesParameters entry whose value is a CDateTime is written with
            // its type name. On reading, that name is matched against this list. Without this line
            // the write would throw instead of producing the message.
            types.Add(typeof(Rennetix.Services.CDateTime));
            types.Add(typeof(Rennetix.Services.CTotalValueCount));
            types.Add(typeof(Rennetix.Services.CMeterValue));
            types.Add(typeof(Rennetix.Services.CTHD));
            types.Add(typeof(Rennetix.Services.CHistoricalOfAlarms));
            types.Add(typeof(Rennetix.Services.CEN50160_Events));
            types.Add(typeof(Rennetix.Services.COneShot));
            types.Add(typeof(Rennetix.Services.COnOff));
            types.Add(typeof(Rennetix.Services.CVoltageSagSwellEvent));
            types.Add(typeof(Rennetix.Services.CVoltageSwellEvent));
            types.Add(typeof(Rennetix.Services.CHistoryInputMeters));
            // Types from the nested Diagnostic namespace need the same registration. Unless their
            // contract sets a namespace, the serializer derives their wire namespace from the CLR
            // namespace, so moving one of them changes the name the other side must match.
            types.Add(typeof(Rennetix.Services.Diagnostic.DiagnosticDcs));
            types.Add(typeof(Rennetix.Services.CIMinMax));
            types.Add(typeof(Rennetix.Services.CPhi));
            types.Add(typeof(Rennetix.Services.CQMinMax));
            types.Add(typeof(Rennetix.Services.CDeviceId));
            types.Add(typeof(Rennetix.Services.CState));
            types.Add(typeof(Rennetix.Services.CEN50160_Event));
            types.Add(typeof(Rennetix.Services.CPower));
            types.Add(typeof(Rennetix.Services.CpFMinMax));
            types.Add(typeof(Rennetix.Services.CFlicker));
            types.Add(typeof(Rennetix.Services.COverrunInProgress));
            // Collection types such as CMeters are listed next to their item types such as CMeter.
            // Each appears as its own runtime type when placed in a value slot or nested in a
            // polymorphic member.
            types.Add(typeof(Rennetix.Services.CMeters));
            types.Add(typeof(Rennetix.Services.CImpulseCountersMgr));
            types.Add(typeof(Rennetix.Services.CTemprature));
            types.Add(typeof(Rennetix.Services.CAlarmEvent));
            types.Add(typeof(Rennetix.Services.CActiveEnergyMeters));
            types.Add(typeof(Rennetix.Services.CBasicAlarms));
            types.Add(typeof(Rennetix.Services.CEN50160EventCurves));
            types.Add(typeof(Rennetix.Services.CHistoricalOfP));
            types.Add(typeof(Rennetix.Services.CMeter));
            types.Add(typeof(Rennetix.Services.CPowerOnEvent));
            types.Add(typeof(Rennetix.Services.CSMinMax));
            types.Add(typeof(Rennetix.Services.CVoltageSagEvent));
            types.Add(typeof(Rennetix.Services.CHistoryTemprature));
            types.Add(typeof(Rennetix.Services.CHistoryIUV));
            types.Add(typeof(Rennetix.Services.CSectionContentNetwork));
            types.Add(typeof(Rennetix.Services.CSectionContentInputECI));
            // A second type from the Diagnostic namespace, registered on the same terms as
            // DiagnosticDcs above.
            types.Add(typeof(Rennetix.Services.Diagnostic.DiagPolling));
            types.Add(typeof(Rennetix.Services.CVersion));
            types.Add(typeof(Rennetix.Services.CEa));
            types.Add(typeof(Rennetix.Services.CTHDMinMax));
            types.Add(typeof(Rennetix.Services.CElectricalParameter));
            types.Add(typeof(Rennetix.Services.CProductInfo));
            types.Add(typeof(Rennetix.Services.CThresholdAlarms));
            types.Add(typeof(Rennetix.Services.CThresholdAlarm));
            types.Add(typeof(Rennetix.Services.CCustomAlarms));
            types.Add(typeof(Rennetix.Services.CCustomAlarm));
            types.Add(typeof(Rennetix.Services.COutputStates));
            types.Add(typeof(Rennetix.Services.COutputState));
            types.Add(typeof(Rennetix.Services.CInitialOutputStates));
            types.Add(typeof(Rennetix.Services.CInitialOutputState));
            types.Add(typeof(Rennetix.Services.CImpulseMeter));
            types.Add(typeof(Rennetix.Services.CImpulseMeters));
            types.Add(typeof(Rennetix.Services.CTemporalIndexs));
            types.Add(typeof(Rennetix.Services.CPeriodicMeter));
            types.Add(typeof(Rennetix.Services.CPeriodicMeters));
            types.Add(typeof(Rennetix.Services.CEnergyByTariff));
            types.Add(typeof(Rennetix.Services.CAnalogicMeter));
            types.Add(typeof(Rennetix.Services.CAnalogicMeters));
            types.Add(typeof(Rennetix.Services.CAnalogicOutput));
            types.Add(typeof(Rennetix.Services.CAnalogicOutputs));
            // Network section variants, one class per suffix. The serializer tells them apart only
            // by type, so every suffix needs its own line even when the classes share a base.
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkWithVT));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA10));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA17));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA20v2));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA20v3));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA40v2));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA40v3));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA60));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA80));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkCountis));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkCountisE43));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkRetrofit));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA10R));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA20R));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA40R));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkA60R));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkCountisE53R));
            // RCM section contents and the point, input and output item classes kept in them. Item
            // classes are listed as well as sections so that items held in base-typed or object
            // members resolve through this list.
            types.Add(typeof(Rennetix.Services.CSectionContentRCMTrippingCurveA80));
            types.Add(typeof(Rennetix.Services.CRCMTrippingCurvePointA80));
            types.Add(typeof(Rennetix.Services.CSectionContentRCMGeneralSettingsA80));
            types.Add(typeof(Rennetix.Services.CSectionContentRCMOutputsA80));
            types.Add(typeof(Rennetix.Services.CSectionContentRCMOutputA80));
            types.Add(typeof(Rennetix.Services.CSectionContentRCMInputA80));
            types.Add(typeof(Rennetix.Services.CSectionContentRCMSignificantVariationA80));
            // Measurement section variants. As with the network variants, a missing suffix fails
            // only when a message actually carries an instance of that class.
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementWithFUV));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA10));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA17));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA20v2));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA20v3));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA40v2));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA40v3));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA60));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementA80));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementCountis));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementCountisE53));
            // CSaveConfiguration is followed by the pulse output item configurations and then the
            // pulse output section variants. Items and sections are registered separately because
            // each is a distinct runtime type.
            types.Add(typeof(Rennetix.Services.CSaveConfiguration));
            types.Add(typeof(Rennetix.Services.CfgPulseOutput));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputA20v2));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputA10A20));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputA17));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputA4060));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputE53));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputs));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsA10));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsA17));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsA20v2));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsA20v3));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsA40v2));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsA40v3));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsA60));
            types.Add(typeof(Rennetix.Services.CSectionContentPulseOutputsE53));
            // Quality event section variants, including one whose suffix combines two others. It
            // is still a class of its own and is registered on its own.
            types.Add(typeof(Rennetix.Services.CSectionContentQualityEvents));
            types.Add(typeof(Rennetix.Services.CSectionContentQualityEventsA40v2));
            types.Add(typeof(Rennetix.Services.CSectionContentQualityEventsA40v3));
            types.Add(typeof(Rennetix.Services.CSectionContentQualityEventsA6080));
            types.Add(typeof(Rennetix.Services.CSectionContentQualityEventsA60));
            types.Add(typeof(Rennetix.Services.CSectionContentQualityEventsA80));
            // Communication section variants and a Modbus configuration section, all registered
            // for the same reason as the other section contents.
            types.Add(typeof(Rennetix.Services.CSectionContentCommunicationA40v2));
            types.Add(typeof(Rennetix.Services.CSectionContentCommunicationA40v3));
            types.Add(typeof(Rennetix.Services.CSectionContentCommunicationA60));
            types.Add(typeof(Rennetix.Services.CSectionContentCommunicationA80));
            types.Add(typeof(Rennetix.Services.CSectionContentModbusConfigE03E04));
            // Output alarm item configurations, then the matching section variants. Keeping both
            // sets in step matters: adding a section variant whose items use a new Cfg class needs
            // a line for that class too.
            types.Add(typeof(Rennetix.Services.CfgOutputAlarm));
            types.Add(typeof(Rennetix.Services.CfgOutputAlarmA40v2));
            types.Add(typeof(Rennetix.Services.CfgOutputAlarmA40v3));
            types.Add(typeof(Rennetix.Services.CfgOutputAlarmA60));
            types.Add(typeof(Rennetix.Services.CSectionContentOutputAlarms));
            types.Add(typeof(Rennetix.Services.CSectionContentOutputAlarmsA40v2));
            types.Add(typeof(Rennetix.Services.CSectionContentOutputAlarmsA40v3));
            types.Add(typeof(Rennetix.Services.CSectionContentOutputAlarmsA60));
            // Analog output item configurations and section variants, following the same
            // item-then-section pattern as the pulse outputs and output alarms.
            types.Add(typeof(Rennetix.Services.CfgAnalogicalOutput));
            types.Add(typeof(Rennetix.Services.CfgAnalogicalOutputA4060));
            types.Add(typeof(Rennetix.Services.CSectionContentAnalogicalOutputs));
            types.Add(typeof(Rennetix.Services.CSectionContentAnalogicalOutputsA40v2));
            types.Add(typeof(Rennetix.Services.CSectionContentAnalogicalOutputsA40v3));
            types.Add(typeof(Rennetix.Services.CSectionContentAnalogicalOutputsA60));
            // Switch state and command value types. Each is its own runtime type, so each needs
            // its own line even where several sit in one message.
            types.Add(typeof(Rennetix.Services.CTariffInProgress));
            types.Add(typeof(Rennetix.Services.CSwitchPosition));
            types.Add(typeof(Rennetix.Services.CSwitchPriority));
            types.Add(typeof(Rennetix.Services.CSwitchOperatingMode));
            types.Add(typeof(Rennetix.Services.CSwitchCommand));
            types.Add(typeof(Rennetix.Services.CSwitchTestInProgress));
            types.Add(typeof(Rennetix.Services.CSwitchSource1State));
            types.Add(typeof(Rennetix.Services.CSwitchSource2State));
            types.Add(typeof(Rennetix.Services.CSwitchProductAvailability));
            types.Add(typeof(Rennetix.Services.CSwitchFaultSummary));
            types.Add(typeof(Rennetix.Services.CSectionContentLoadPowerMonitoring));
            types.Add(typeof(Rennetix.Services.CSwitchReady));
            // Configuration item and section pairs for voltage thresholds, timers, inputs, outputs
            // and the engine exerciser. Each Cfg item class is listed beside the section class
            // that goes with it by name.
            types.Add(typeof(Rennetix.Services.CfgVoltageThreshold));
            types.Add(typeof(Rennetix.Services.CSectionContentVoltageThresholdAtys));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkATyS));
            types.Add(typeof(Rennetix.Services.CSectionContentTimersATyS));
            types.Add(typeof(Rennetix.Services.CfgInput));
            types.Add(typeof(Rennetix.Services.CSectionContentInputsATyS));
            types.Add(typeof(Rennetix.Services.CfgOutput));
            types.Add(typeof(Rennetix.Services.CSectionContentOutputsATyS));
            types.Add(typeof(Rennetix.Services.CfgEngineExerciser));
            types.Add(typeof(Rennetix.Services.CSectionContentEngineExerciser));
            // Counter and diagnostic event types, including the collection class CDiagnosticEvents
            // beside its item class.
            types.Add(typeof(Rennetix.Services.CCounter));
            types.Add(typeof(Rennetix.Services.CDiagnosticEvent));
            types.Add(typeof(Rennetix.Services.CDiagnosticEvents));
            types.Add(typeof(Rennetix.Services.CSectionContentCommunicationATySP));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputA20v3));
            // BCMS section contents. More follow further down beside the alarm and branch circuit
            // classes used with them.
            types.Add(typeof(Rennetix.Services.CSectionContentModbusBCMS));
            types.Add(typeof(Rennetix.Services.CSectionContentSNMPBCMS));
            types.Add(typeof(Rennetix.Services.CSectionContentBranchArchitectureBCMS));
            types.Add(typeof(Rennetix.Services.CSectionContentVoltageArchitectureBCMS));
            // Parameter and protocol classes sit in the same list as value types because
            // ServicesParameters is typed as object and takes any of them equally.
            types.Add(typeof(Rennetix.Services.CPlugNumberParam));
            types.Add(typeof(Rennetix.Services.COutputStatus));
            types.Add(typeof(Rennetix.Services.CReadProtocol));
            types.Add(typeof(Rennetix.Services.CReadSNMPProtocolParam));
            types.Add(typeof(Rennetix.Services.CGenericValue));
            types.Add(typeof(Rennetix.Services.CBaseEvent));
            types.Add(typeof(Rennetix.Services.CEvents));
            types.Add(typeof(Rennetix.Services.CSectionContentMainBreakerBCMS));
            types.Add(typeof(Rennetix.Services.CBCMSAlarm));
            types.Add(typeof(Rennetix.Services.CSectionContentAlarmsBCMS));
            types.Add(typeof(Rennetix.Services.CBranchCircuit));
            types.Add(typeof(Rennetix.Services.CSectionContentBranchCircuitBCMS));
            types.Add(typeof(Rennetix.Services.CReadCommandProtocolParam));
            // General wrappers such as CString, CObject, CValueList and the channel types are
            // registered like the device-specific classes. A message built only from these
            // wrappers still needs them listed.
            types.Add(typeof(Rennetix.Services.CString));
            types.Add(typeof(Rennetix.Services.CObject));
            types.Add(typeof(Rennetix.Services.CChannelNumberList));
            types.Add(typeof(Rennetix.Services.CCount));
            types.Add(typeof(Rennetix.Services.CValueList));
            types.Add(typeof(Rennetix.Services.CChannelNumber));
            // B30 section contents and the load definition classes. CLoadDefinition and
            // CLoadDefinitionB30 are listed separately because a base entry does not cover a
            // derived one.
            types.Add(typeof(Rennetix.Services.CSectionContentDummy));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkB30));
            types.Add(typeof(Rennetix.Services.CSectionContentQualityEventsB30));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementB30));
            types.Add(typeof(Rennetix.Services.CSectionContentCommunicationB30));
            types.Add(typeof(Rennetix.Services.CSectionContentLoadDefinitionB30));
            types.Add(typeof(Rennetix.Services.CLoadDefinition));
            types.Add(typeof(Rennetix.Services.CCTDefinition));
            types.Add(typeof(Rennetix.Services.CLoadDefinitionB30));
            types.Add(typeof(Rennetix.Services.CSectionContentLoadDefinitionNewA40));
            types.Add(typeof(Rennetix.Services.CLoadCurve));
            types.Add(typeof(Rennetix.Services.CSectionContentLoadCurves));
            types.Add(typeof(Rennetix.Services.CValueRecording));
            types.Add(typeof(Rennetix.Services.CSectionContentValuesRecording));
            types.Add(typeof(Rennetix.Services.CSectionContentProductIdentB30));
            // Ethernet, SNTP, SMTP and RF section contents, with head measurement sections between
            // them, each registered as its own contract.
            types.Add(typeof(Rennetix.Services.CSectionContentEthernetG50));
            types.Add(typeof(Rennetix.Services.CSectionContentSNTPServerG50));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementUHead));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementIHead));
            types.Add(typeof(Rennetix.Services.CSectionContentSMTPClientG50));
            types.Add(typeof(Rennetix.Services.CSectionContentSNTPTopSynchrosG50));
            // Alarm classes: the general CAlarmB30 is listed alongside the specific alarm kinds,
            // so an alarm held as a base-typed or object value resolves to its exact class on
            // reading.
            types.Add(typeof(Rennetix.Services.CAnalogAlarmB30));
            types.Add(typeof(Rennetix.Services.CLogicalAlarmB30));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmB30));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmIO20));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmNewA40));
            types.Add(typeof(Rennetix.Services.CAlarmB30));
            types.Add(typeof(Rennetix.Services.CSystemAlarmB30));
            types.Add(typeof(Rennetix.Services.CEN50160AlarmB30));
            types.Add(typeof(Rennetix.Services.CInrushAlarmB30));
            types.Add(typeof(Rennetix.Services.CSectionContentRFG50));
            types.Add(typeof(Rennetix.Services.CTestMail));
            types.Add(typeof(Rennetix.Services.CSectionContentLoadCurvesI35));
            types.Add(typeof(Rennetix.Services.CSectionContentValuesRecordingI35));
            types.Add(typeof(Rennetix.Services.CAnalogAlarmEE100));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmEE100));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmI45));
            // Input and output item configurations, and CfgInputOutputBase further down. Both the
            // base and the concrete item classes are registered.
            types.Add(typeof(Rennetix.Services.CfgLogicalInput));
            types.Add(typeof(Rennetix.Services.CfgLogicalOutput));
            types.Add(typeof(Rennetix.Services.CfgAnalogInput));
            types.Add(typeof(Rennetix.Services.CfgAnalogOutput));
            types.Add(typeof(Rennetix.Services.CfgLogicalIO10Input));
            types.Add(typeof(Rennetix.Services.CfgLogicalIO10Output));
            types.Add(typeof(Rennetix.Services.CfgLogicalNewA40Output));
            types.Add(typeof(Rennetix.Services.CSectionContentIOIO10));
            // RF scan result types: the collection CRFScanFreeResults and its item
            // CRFScanFreeResult are both needed when the collection is sent.
            types.Add(typeof(Rennetix.Services.CRFDeepScanResult));
            types.Add(typeof(Rennetix.Services.CRFScanFreeResults));
            types.Add(typeof(Rennetix.Services.CRFScanFreeResult));
            types.Add(typeof(Rennetix.Services.CfgInputOutputBase));
            types.Add(typeof(Rennetix.Services.CSectionContentIOB30));
            types.Add(typeof(Rennetix.Services.CSectionContentAlarmsB30));
            types.Add(typeof(Rennetix.Services.CSectionContentCOMModuleB30));
            // EN50160 event and status classes, paired with the status types that follow, each
            // registered on its own.
            types.Add(typeof(Rennetix.Services.CEN50160EventLogData));
            types.Add(typeof(Rennetix.Services.CEN50160EventsStatus));
            types.Add(typeof(Rennetix.Services.CEN50160EventStatus));
            types.Add(typeof(Rennetix.Services.CEN50160InrushStatus));
            // Breaker and trip status values and the test types. The four CTest entries differ
            // only by suffix, and each needs its own line to be accepted.
            types.Add(typeof(Rennetix.Services.CStatusBreakerState));
            types.Add(typeof(Rennetix.Services.CStatusTripState));
            types.Add(typeof(Rennetix.Services.CTestALMS16));
            types.Add(typeof(Rennetix.Services.CTestALMS32));
            types.Add(typeof(Rennetix.Services.CTestALMU16));
            types.Add(typeof(Rennetix.Services.CTestALMU32));
            types.Add(typeof(Rennetix.Services.CAlarmLogs));
            types.Add(typeof(Rennetix.Services.CAlarmsStatus));
            types.Add(typeof(Rennetix.Services.CAlarmStatus));
            // Network setting values such as nominal frequency, load type and phase rotation,
            // followed by trend configuration and the available, number and status classes.
            types.Add(typeof(Rennetix.Services.CFreqNominal));
            types.Add(typeof(Rennetix.Services.CLoadType));
            types.Add(typeof(Rennetix.Services.CNetworkType));
            types.Add(typeof(Rennetix.Services.CPhaseRotation));
            types.Add(typeof(Rennetix.Services.CVoltageAdaptor));
            types.Add(typeof(Rennetix.Services.CTrendConfig));
            types.Add(typeof(Rennetix.Services.CTrendsConfig));
            types.Add(typeof(Rennetix.Services.CLoadAvailable));
            types.Add(typeof(Rennetix.Services.CLoadsAvailable));
            types.Add(typeof(Rennetix.Services.CMultiFluidAvailable));
            types.Add(typeof(Rennetix.Services.CMultiFluidsAvailable));
            types.Add(typeof(Rennetix.Services.CLoadNumber));
            types.Add(typeof(Rennetix.Services.CLoadNumberParam));
            types.Add(typeof(Rennetix.Services.CMultiFluidNumber));
            types.Add(typeof(Rennetix.Services.CInitialInputState));
            types.Add(typeof(Rennetix.Services.CInitialInputStates));
            types.Add(typeof(Rennetix.Services.CStatesNumber));
            types.Add(typeof(Rennetix.Services.CStateAvailable));
            types.Add(typeof(Rennetix.Services.CStatesAvailable));
            types.Add(typeof(Rennetix.Services.CStatesStatus));
            types.Add(typeof(Rennetix.Services.CStateStatus));
            types.Add(typeof(Rennetix.Services.CTHDType));
            types.Add(typeof(Rennetix.Services.CMinutes));
            // History parameter, inrush event and unballasting alarm types, plus a device type
            // class, each a separate runtime type.
            types.Add(typeof(Rennetix.Services.CHistoryLoadParam));
            types.Add(typeof(Rennetix.Services.CInrushEvent));
            types.Add(typeof(Rennetix.Services.CSectionContentInrushEventsB30));
            types.Add(typeof(Rennetix.Services.CUnballastingAlarmB30));
            // Time zone and device auto-detection types, with the collection and item classes
            // listed next to each other.
            types.Add(typeof(Rennetix.Services.CRASDeviceType));
            types.Add(typeof(Rennetix.Services.CTimeZone));
            types.Add(typeof(Rennetix.Services.CAutoDetectionDevice));
            types.Add(typeof(Rennetix.Services.CAutoDetectionDevices));
            types.Add(typeof(Rennetix.Services.CAutoDetectedDevice));
            types.Add(typeof(Rennetix.Services.CConflictedDevice));
            types.Add(typeof(Rennetix.Services.CBlinkDeviceNM));
            types.Add(typeof(Rennetix.Services.CSectionContentNetworkATySM));
            types.Add(typeof(Rennetix.Services.CSectionContentTimersATySpM));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmG50));
            types.Add(typeof(Rennetix.Services.CKFactor));
            types.Add(typeof(Rennetix.Services.CSectionContentHMI));
            types.Add(typeof(Rennetix.Services.CSectionContentCommunicationD30));
            // Tariff configuration: CSectionContentMultiTariff together with the CCfgTariff and
            // CCfgTariffTimeSlot classes used alongside it.
            types.Add(typeof(Rennetix.Services.CCfgTariff));
            types.Add(typeof(Rennetix.Services.CSectionContentMultiTariff));
            types.Add(typeof(Rennetix.Services.CCfgTariffTimeSlot));
            // The child section base and CPropertyDependencyItem are registered themselves, so an
            // instance of the base class is also accepted.
            types.Add(typeof(Rennetix.Services.CCfgSectionContentChildBase));
            types.Add(typeof(Rennetix.Services.CPropertyDependencyItem));
            types.Add(typeof(Rennetix.Services.CfgInputA17IN));
            types.Add(typeof(Rennetix.Services.CSectionContentInputsA17));
            types.Add(typeof(Rennetix.Services.CSectionContentAutoAddressingRange));
            types.Add(typeof(Rennetix.Services.CSectionContentSlaveCommunication));
            types.Add(typeof(Rennetix.Services.CSectionContentAFD));
            types.Add(typeof(Rennetix.Services.CSectionContentTemperatureInputs));
            types.Add(typeof(Rennetix.Services.CfgTemperatureInput));
            types.Add(typeof(Rennetix.Services.CImpulseMeterNM));
            // Alarm log data and the specific-data family. CSpecificDataLogBase is listed before
            // its specialised system and alarm classes, and each subclass still needs an entry to
            // be read back.
            types.Add(typeof(Rennetix.Services.CAlarmLogs));
            types.Add(typeof(Rennetix.Services.CAlarmData));
            types.Add(typeof(Rennetix.Services.CSpecificDataLogBase));
            types.Add(typeof(Rennetix.Services.CAnalogAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CLogicalAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CEN50160AlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CInrushAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemAssociationVIAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemConflictDetectedSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemCTDiconnectedAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemErrorOnEmailSendingSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemFTPSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemMACAddressNotSetSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemNetRotationAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemPrimSettingsAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemRTCBackupBatteryAlarmSpecificData));
            types.Add(typeof(Rennetix.Services.CSystemSlaveNotRespondingSpecificData));
            types.Add(typeof(Rennetix.Services.CCommonSystemAlarmSpecificData));
            // Slave protocol, Ethernet, SMTP and SNTP section contents for further device
            // families, registered in the same way as the earlier ones.
            types.Add(typeof(Rennetix.Services.CSectionContentSlaveSNMP));
            types.Add(typeof(Rennetix.Services.CSectionContentEthernetD70));
            types.Add(typeof(Rennetix.Services.CSectionContentSMTPClientD70));
            types.Add(typeof(Rennetix.Services.CSectionContentSlaveBacnet));
            types.Add(typeof(Rennetix.Services.CSectionContentSNTPServerD70));
            types.Add(typeof(Rennetix.Services.CSectionContentSNTPServerNewA40));
            // CT calibration values, the Profibus section with its module item class, and DC load
            // curves, each added as a separate known type.
            types.Add(typeof(Rennetix.Services.CCalibrateCTValues));
            types.Add(typeof(Rennetix.Services.CSectionContentProfibus));
            types.Add(typeof(Rennetix.Services.CfgProfibusModuleItem));
            types.Add(typeof(Rennetix.Services.CSectionContentLoadCurvesI35DC));
            types.Add(typeof(Rennetix.Services.CLoadCurveDC));
            types.Add(typeof(Rennetix.Services.CSectionContentMeasurementNewA40));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputNewA10A20));
            types.Add(typeof(Rennetix.Services.CSectionContentHMINewA40));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmDC));
            types.Add(typeof(Rennetix.Services.CLoadDefinitionCountisDigiware));
            types.Add(typeof(Rennetix.Services.CSectionContentLoadDefinitionCountisDigiware));
            types.Add(typeof(Rennetix.Services.CSectionContentLedConfigurationCountisDigiware));
            // Boolean alarms, Digiware alarm, load definition and LED sections, and the overview
            // section are at the end of the list.
            types.Add(typeof(Rennetix.Services.CBooleanAlarm));
            types.Add(typeof(Rennetix.Services.CCombinationAlarmDirisDigiware));
            types.Add(typeof(Rennetix.Services.CSectionContentOverview));
            types.Add(typeof(Rennetix.Services.CfgPulseOutputNewA10A20));


            // Returned as IEnumerable<Type>, the shape KnownTypeAttribute requires. The serializer
            // takes the types from this result when it builds the message contract.
            return types;
		}
    }
}
