/*
 * Turns alarm and event records into lists of EventPointDetail entries, each a name, a value and
 * sometimes a unit, along two routes. For live records, CreateEventDetails and CreateAlarmDetails
 * skip the leading fixed properties of a CValueList. They send each remaining value through
 * MapDetails, which looks up its service mapping and may scale it by another property of the same
 * list. MapDetails then either emits one detail or, for system-cause events, passes the value to
 * MapAlarmSystemDetails, which decodes the raw word by alarm subtype. For logged records,
 * CreateAlarmLogDetails picks a MapAlarmDetail overload from the runtime type of the specific-data
 * object and reads its typed fields. The live system-error decoding keeps state in errorFlags
 * between calls, so the order of properties in a list matters, and a value left from one record
 * carries into the next call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvetia.Framework.Extension;
using Ixvetia.Scheduler.MQTT.Message;
using Rennetix.Services;

namespace Rennetix.ServerItExchange.ServiceAlarmStatus
{
    internal class SpecificDataLogBaseMapper
    {
        /// <summary>
        /// Holds the ISystemAlarmSpeData5 word parsed in the system-error case. It starts at 0, so
        /// an ISystemAlarmSpeData6 word seen first is decoded alone, and it is never reset after
        /// use.
        /// </summary>
        private int errorFlags;

        internal List<EventPointDetail> CreateEventDetails(EventPointValue eventPointValue, CValueList properties)
        {
            // Skip uses EventProperties.StartDate as a count, so the values before it are not
            // mapped. The whole properties object is still passed on, so the scale lookup in
            // MapDetails can search its ValueList, not only this tail.
            List<IValue> data = properties.Skip(EventProperties.StartDate).ToList();
            // ToList runs the mapping in list order, and the system-error case depends on that
            // order: ISystemAlarmSpeData5 must be mapped before ISystemAlarmSpeData6.
            return data.SelectMany(item => MapDetails(eventPointValue, properties, item)).ToList();
        }

        internal List<EventPointDetail> CreateAlarmDetails(EventPointValue eventPointValue, CValueList properties)
        {
            // Same as CreateEventDetails, except that AlarmProperties.AlarmDuration is the number
            // of leading values skipped.
            List<IValue> data = properties.Skip(AlarmProperties.AlarmDuration).ToList();
            return data.SelectMany(item => MapDetails(eventPointValue, properties, item)).ToList();
        }

        internal List<EventPointDetail> CreateAlarmLogDetails(CSpecificDataLogBase specificData)
        {
            // The cast to dynamic moves overload resolution to run time, on the object's actual
            // type, so the most specific MapAlarmDetail below is chosen. A type with no matching
            // overload falls to the base overload and yields null, as a null input does.
            return specificData == null ? null : MapAlarmDetail((dynamic) specificData);
        }
           
        /// <summary>
        /// Returns an empty list when the value is null or empty or its service name has no mapper.
        /// Otherwise it returns one entry for non-system causes, or whatever MapAlarmSystemDetails
        /// returns when the cause is "system".
        /// </summary>
        private List<EventPointDetail> MapDetails(EventPointValue eventPointValue, CValueList properties, IValue property)
        {
            var details = new List<EventPointDetail>();

            if (!property.Value.IsNullOrEmpty())
            {
                string v = property.Value;
                string u = property.DefaultUnit;
                ServiceDetailMapper serviceDetail = ServiceNameMapper.FindServiceDetailMapper(property.ServiceName);

                // A property whose service name has no mapper is dropped without any entry.
                if (serviceDetail != null)
                {
                    if (!serviceDetail.ScaleServiceName.IsNullOrEmpty())
                    {
                        // The scale property is searched across the whole list by service name,
                        // and the first match wins. If none is found, the value and its own unit
                        // are kept unscaled.
                        var scaleProperty = properties.ValueList.FirstOrDefault(item => ServiceNameMapper.CheckServiceName(item.ServiceName,serviceDetail.ScaleServiceName));
                        if (scaleProperty != null)
                        {
                            // Both strings are parsed with the invariant culture, so a decimal
                            // point is expected; scale "0.5" and value "40" give "20". A
                            // non-numeric string throws FormatException here.
                            v = (double.Parse(scaleProperty.Value, CultureInfo.InvariantCulture)*double.Parse(v, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
                            // The scaled result takes the scale property's unit in place of the
                            // original one.
                            u = scaleProperty.DefaultUnit;
                        }
                    }

                    if (!property.Value.IsNullOrEmpty() && serviceDetail.PropetyName == "serviceId")
                    {
                        // The service id is converted from the raw property value, so any scaling
                        // applied to v above is discarded for this property.
                        v = ServiceNameMapper.ConvertServiceIdToServiceName(property.Value);
                    }
                    // Cause is compared exactly with "system"; any other text, including different
                    // casing, takes the single-entry path.
                    if (eventPointValue.Cause == "system")
                    {
                        details = MapAlarmSystemDetails(eventPointValue, property, serviceDetail, v);
                    }
                    else
                    {
                        details.Add(new EventPointDetail(serviceDetail.PropetyName, v, u));
                    }
                }
            }

            return details;
        }

        /// <summary>
        /// A mapper with a property name short-circuits into one detail that carries the scaled
        /// value but the property's own DefaultUnit, so a unit chosen by scaling in MapDetails is
        /// not kept here. Only mappers with no property name reach the subtype switch.
        /// </summary>
        private List<EventPointDetail> MapAlarmSystemDetails(EventPointValue eventPointValue, IValue property, ServiceDetailMapper serviceDetail,string value)
        {
            var details = new List<EventPointDetail>();
            if (!serviceDetail.PropetyName.IsNullOrEmpty())
            {
                var eventDetail = new EventPointDetail(serviceDetail.PropetyName, value, property.DefaultUnit);
                details.Add(eventDetail);
                return details;
            }

            // SubCause is converted to SystemAlarmType by the ToEnum extension. Each case chooses
            // which raw word (ISystemAlarmSpeData1, 5 or 6) carries its payload and names it, and
            // cases with a bare break add nothing to the returned list.
            var type = eventPointValue.SubCause.ToEnum<SystemAlarmType>();
            // This is null or empty here, because a non-empty name returned above; it names the
            // entry added after the switch.
            string serviceDetailName = serviceDetail.PropetyName;

            switch (type)
            {
                case SystemAlarmType.IISomLeakageAlarm:
                    break;
                case SystemAlarmType.IISomTestFailed:
                    break;
                case SystemAlarmType.IISomTestAborted:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData5")
                        {
                            details.Add(new EventPointDetail("lineI", value));
                        }
                    }
                    break;
                case SystemAlarmType.IISomTestFinished:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData5")
                        {
                            details.Add(new EventPointDetail("lineI", value));
                        }
                    }
                    break;
                case SystemAlarmType.IISomMailError:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData1")
                        {
                            details.Add(new EventPointDetail("mailError", value));
                        }
                    }
                    break;
                case SystemAlarmType.IISomFirstSlaveResynchro:
                    break;
                case SystemAlarmType.IISomSlaveNotResponding:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData1")
                        {
                            details.Add(new EventPointDetail("nbSlavesNotResponding", value));
                        }
                    }
                    break;
                case SystemAlarmType.IISomModbusConflict:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData1")
                        {
                            details.Add(new EventPointDetail("nbModbusConflicts", value));
                        }
                    }
                    break;
                case SystemAlarmType.IISomProtocolError:
                {
                    if (serviceDetail.ServiceName == "ISystemAlarmSpeData1")
                    {
                        // int.Parse throws on a non-integer word. Bits 0, 1 and 2 each become a 0
                        // or 1 flag: for "5" (binary 101), serialNumberError is 1, macAddressError
                        // is 0 and networkIDError is 1.
                        var valueToInt = int.Parse(value);
                        var protocolErrorSerialNumber = ((valueToInt & 1) == 1) ? 1 : 0; //le 0 ou 1 à la fin n'est pas inutile; il convertit le masque binaire en chaine de caractères correspondant à un booléen (1 = True, 0 = False)
                        var protocolErrorMacAddress = ((valueToInt & 2) == 2) ? 1 : 0;
                        var protocolErrorNetworkId = ((valueToInt & 4) == 4) ? 1 : 0;

                        details.Add(new EventPointDetail("serialNumberError", protocolErrorSerialNumber));
                        details.Add(new EventPointDetail("macAddressError", protocolErrorMacAddress));
                        details.Add(new EventPointDetail("networkIDError", protocolErrorNetworkId));
                    }
                    else if (serviceDetail.ServiceName == "ISystemAlarmSpeData5")
                    {
                           // In the same alarm, the ISystemAlarmSpeData5 word passes through as
                           // firstSlaveToUpgrade, the key the log mapping of
                           // CSystemMACAddressNotSetSpecificData also writes.
                           details.Add(new EventPointDetail("firstSlaveToUpgrade", value));
                    }

                }
                    break;
                case SystemAlarmType.IISomRTCError:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData1")
                        {
                            int battVoltage = 0;
                            // TryParse leaves 0 on failure, so a bad word reports 0 V instead of
                            // throwing. The word is divided by 1000, so "3100" gives 3.1 V.
                            Int32.TryParse(value, out battVoltage);
                            details.Add(new EventPointDetail("rtcBattVoltage", battVoltage/1000.0, "V"));
                        }
                    }
                    break;
                case SystemAlarmType.IISomFTPAlarm:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData1")
                        {
                            details.Add(new EventPointDetail("ftpErrorFlags", value));
                        }
                    }
                    break;
                case SystemAlarmType.IISomSystemReset:
                    break;
                case SystemAlarmType.IISomConfigurationBackLoad:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData1")
                        {
                            details.Add(new EventPointDetail("lineI", value));
                        }
                    }
                    break;
                case SystemAlarmType.IISomSystemError:
                {
                    // errorFlags keeps the record's ISystemAlarmSpeData5 word for the later
                    // ISystemAlarmSpeData6 call, which adds the two words as the alarm log does;
                    // the callers build one mapper per record.
                    int[] errors = new int[] { 0 };
                    if (serviceDetail.ServiceName == "ISystemAlarmSpeData5")
                    {
                            errorFlags = Int32.Parse(value);
                    }
                    if (serviceDetail.ServiceName == "ISystemAlarmSpeData6")
                    {
                        var flags = Int32.Parse(value);
                        // A zero ISystemAlarmSpeData6 word produces no detail at all, even when
                        // the stored ISystemAlarmSpeData5 word is non-zero.
                        if (flags != 0)
                        {
                            // The sum is cut to its low 16 bits; errorFlags 4 plus flags 1 gives
                            // 5.
                            var err = (ushort)((errorFlags + flags) & 0xffff);
                            // The binary string is padded to 16 characters and puts the most
                            // significant bit first; for 5 it is 0000000000000101.
                            var bits = Convert.ToString((int)err, 2).PadLeft(16, '0')
                                .Select(bit => int.Parse(bit.ToString()))
                                .ToArray();

                            IDictionary<int, IsomSystemErrorType> filter = new Dictionary<int, IsomSystemErrorType>();
                            int i = 0;
                            // Reversing puts bit 0 first, so i is the bit position. For 5,
                            // positions 0 and 2 are set and become keys of filter.
                            foreach (var item in bits.Reverse())
                            {
                                if (item == 1)
                                {
                                    filter[i] = (IsomSystemErrorType)i;
                                }
                                i++;
                            }

                            // Only the keys are used, so the IsomSystemErrorType values stored in
                            // filter do not reach the output. The initial { 0 } in errors is
                            // replaced whenever this line runs.
                            errors = filter.Select(item => item.Key).ToArray();

                            // The positions are joined with commas, which gives "0,2" for the
                            // example above.
                            var isomSystemErrorFlags = string.Join(",", errors);
                            details.Add(new EventPointDetail("isomSystemErrorFlags", isomSystemErrorFlags));
                        }
                    }
                }
                    break;
                case SystemAlarmType.IISomSystemWarning:
                    break;
                case SystemAlarmType.IISomTemperatureTooHighWarning:
                    {
                        if (serviceDetail.ServiceName == "ISystemAlarmSpeData5")
                        {
                            details.Add(new EventPointDetail("isomSystemTemperatureTooHigh", value,"°C"));
                        }
                    }
                    break;
                case SystemAlarmType.IISomTestAlreadyInProgress:
                    break;
                case SystemAlarmType.IISomStatusWarning:
                    break;
                case SystemAlarmType.IISomMeasurementInconsistent:
                    break;
                case SystemAlarmType.IISomValidationTestDone:
                    break;
            }

            // Runs after every case unless a parse above threw. It appends an entry under the null
            // or empty serviceDetailName straight onto eventPointValue.Details, apart from the
            // list returned to MapDetails.
            var eventPointDetail = new EventPointDetail(serviceDetailName, value); 
            eventPointValue.Details.Add(eventPointDetail);
            return details;
        }

        #region Differents specific data mapping

        /// <summary>
        /// Fallback for runtime types with no more specific overload; its null becomes the result
        /// of CreateAlarmLogDetails.
        /// </summary>
        private List<EventPointDetail> MapAlarmDetail(CSpecificDataLogBase specificData)
        {
            return null;
        }

        /// <summary>
        /// Key names are resolved through ServiceNameMapper.PropertyName, and the service id is
        /// converted to a name from its string form, as MapDetails does for serviceId properties.
        /// </summary>
        private List<EventPointDetail> MapAlarmDetail(CAnalogAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmVarServiceId"), ServiceNameMapper.ConvertServiceIdToServiceName(specificData.ServiceId.ToString())));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmVarIndex"), specificData.InstanceIndex));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmVarType"), specificData.InstanceType));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmStartupDelay"), specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmDropoutDelay"), specificData.DropoutDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmHysteresis"), specificData.Hysteresis, "%"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmThreshold"), specificData.Threshold));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmMinMax"), specificData.MinMax));
            return details;
        }

        /// <summary>
        /// A logical alarm yields the two delays in seconds plus its logical input.
        /// </summary>
        private List<EventPointDetail> MapAlarmDetail(CLogicalAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmStartupDelay"), specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmDropoutDelay"), specificData.DropoutDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmInput"), specificData.LogicalInput));
            return details;
        }

        /// <summary>
        /// The two combined alarms are reported by index, together with the alarm source.
        /// </summary>
        private List<EventPointDetail> MapAlarmDetail(CCombinationAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("Alarm1"), specificData.Alarm1Index));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("Alarm2"), specificData.Alarm2Index));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmSrc"), specificData.AlarmSource));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CInrushAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // These keys are literal strings and do not go through ServiceNameMapper.PropertyName,
            // unlike the delay entries of the other overloads.
            details.Add(new EventPointDetail("AlarmStartupDelay", specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail("AlarmDropoutDelay", specificData.DropoutDelay, "s"));
            details.Add(new EventPointDetail("AlarmLoad", specificData.Load));
            return details;
        }

        /// <summary>
        /// The common output of two delay entries, reused by several system overloads below through
        /// an explicit cast.
        /// </summary>
        private List<EventPointDetail> MapAlarmDetail(CCommonSystemAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmStartupDelay"), specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmDropoutDelay"), specificData.DropoutDelay, "s"));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemAssociationVIAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // The cast to CCommonSystemAlarmSpecificData binds this call at compile time to that
            // overload, so it adds the two delay entries instead of calling this method again.
            details.AddRange(MapAlarmDetail((CCommonSystemAlarmSpecificData) specificData));
            details.Add(new EventPointDetail("lineI", specificData.LineNumber));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemNetRotationAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // Net-rotation alarms carry nothing beyond the common delays.
            details.AddRange(MapAlarmDetail((CCommonSystemAlarmSpecificData) specificData));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemCTDiconnectedAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.AddRange(MapAlarmDetail((CCommonSystemAlarmSpecificData) specificData));
            // The line number goes under "lineI", the key the live test and configuration cases
            // use.
            details.Add(new EventPointDetail("lineI", specificData.LineNumber));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemPrimSettingsAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.AddRange(MapAlarmDetail((CCommonSystemAlarmSpecificData) specificData));
            details.Add(new EventPointDetail("lineI", specificData.LineNumber));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemErrorOnEmailSendingSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // The email sending error is written as its integer value, like the raw word in the
            // live mailError case.
            details.Add(new EventPointDetail("mailError", (int)(specificData.EmailSendingError)));
            return details;
        }


        private List<EventPointDetail> MapAlarmDetail(CSystemSlaveNotRespondingSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // Same key as the live slave-not-responding case.
            details.Add(new EventPointDetail("nbSlavesNotResponding", specificData.NumberOfSlavesOnError));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemConflictDetectedSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // Same key as the live Modbus-conflict case.
            details.Add(new EventPointDetail("nbModbusConflicts", specificData.NumberOfConflict));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemRTCBackupBatteryAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // Divided by 1000 as in the live rtcBattVoltage case, so 3100 gives 3.1 V.
            details.Add(new EventPointDetail("rtcBattVoltage", specificData.BatteryVoltage/1000.0, "V"));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemMACAddressNotSetSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // Booleans become 1 or 0 under the same keys the live protocol-error case writes, so
            // both routes yield details with the same names.
            details.Add(new EventPointDetail("serialNumberError", specificData.IsSalveAddressNotSet ? 1 : 0));
            details.Add(new EventPointDetail("networkIDError", specificData.IsNetIdNotSet ? 1 : 0 ));
            details.Add(new EventPointDetail("macAddressError", specificData.IsMACAddressNotSet ? 1 : 0));
            details.Add(new EventPointDetail("firstSlaveToUpgrade", specificData.FirstSlaveIDToUpgrade));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemFTPSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // The flags are passed through unchanged, as in the live FTP case.
            details.Add(new EventPointDetail("ftpErrorFlags", specificData.ErrorFlags));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CProtectionAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // A protection alarm reports the same service-id and index entries as an analog one,
            // but has no type, hysteresis or min/max entries.
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmVarServiceId"), ServiceNameMapper.ConvertServiceIdToServiceName(specificData.ServiceId.ToString()) ));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmVarIndex"), specificData.InstanceIndex));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmStartupDelay"), specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmDropoutDelay"), specificData.DropoutDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmThreshold"), specificData.Threshold));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CSystemISOMAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // ErrorFlags is joined with commas under isomSystemErrorFlags, the key the live
            // system-error case fills with set bit positions.
            var error = string.Join(",", specificData.ErrorFlags);
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmStartupDelay"), specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmDropoutDelay"), specificData.DropoutDelay, "s"));
            details.Add(new EventPointDetail("isomSystemErrorFlags", error));
            return details;
        }

        private List<EventPointDetail> MapAlarmDetail(CInsulationAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmStartupDelay"), specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmDropoutDelay"), specificData.DropoutDelay, "s"));
            // AlarmCauseCode is written as its ToString text, and these keys are resolved from the
            // IIsomAlarmSpeData names.
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("IIsomAlarmSpeData1"), specificData.AlarmCauseCode.ToString()));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("IIsomAlarmSpeData5"), specificData.ManualTestFlag));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("IIsomAlarmSpeData7"), specificData.RfMin, "ohm"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("IIsomAlarmSpeData8"), specificData.IsomAlarmIdsMax, "A"));

            // The line index is added only for VIAlarm insulation alarms and is written one lower
            // than LineIndex, so 3 becomes 2.
            if (specificData.AlarmType == InsulationAlarmType.VIAlarm)
            {
                details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmVarIndex"), specificData.LineIndex-1));
            }
            return details;
        }


        private List<EventPointDetail> MapAlarmDetail(CSystemProductTemperatureSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            // Same key and "°C" unit as the live temperature-too-high case.
            details.Add(new EventPointDetail("isomSystemTemperatureTooHigh", specificData.Temperature, "°C"));
            return details;
        }


        /// <summary>
        /// RCM alarms carry only the two delay entries.
        /// </summary>
        private List<EventPointDetail> MapAlarmDetail(CRCMAlarmSpecificData specificData)
        {
            List<EventPointDetail> details = new List<EventPointDetail>();
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmStartupDelay"), specificData.StartupDelay, "s"));
            details.Add(new EventPointDetail(ServiceNameMapper.PropertyName("AlarmDropoutDelay"), specificData.DropoutDelay, "s"));
            return details;
        }

        #endregion
    }
}
