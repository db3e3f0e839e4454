/*
 * Converts the device clock between seven one-word registers (day, month, two-digit year, hour,
 * minute, second, millisecond) and a CDateTime. UpdateServiceValue decodes the registers and
 * SetServiceValue encodes them. WriteServiceForced runs the full write sequence: unlock the
 * register, let the base class write the date registers, unlock again, write the local UTC offset,
 * then save. Each later step runs only if the one before it succeeded.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50CurDateTime : DirisValueCurDateTime
    {
        /// <summary>
        /// Writing UNLOCK_CODE to UNLOCK_ADDRESS comes before each protected write.
        /// WriteServiceForced does this twice: once before the date write and once before the
        /// timezone write.
        /// </summary>
        private const ushort UNLOCK_ADDRESS = 0xE300;
        private const ushort UNLOCK_CODE = 0x1AA9;
        /// <summary>
        /// Start of the two registers that receive the local UTC offset in seconds.
        /// </summary>
        protected const ushort TIMEZONE_REGISTER_ADDRESS = 0x7640;

        /// <summary>
        /// If the protocol value or its registers are null, the current service value is left
        /// unchanged.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue modBusValue = m_protoValue as ModBusValue;
            if (modBusValue != null && modBusValue.ValueAsRegisters != null)
            {
                try
                {
                    // The year register holds only two digits. For example, 24 decodes as (24 %
                    // 100) + 2000 = 2024. Out-of-range fields such as month 0 or 30 February make
                    // the DateTime constructor throw, and the catch then sets the value to null.
                    OneWordModBusValue valDay = new OneWordModBusValue(modBusValue.ValueAsRegisters[(int)offset.Day]);
                    OneWordModBusValue valMonth = new OneWordModBusValue(modBusValue.ValueAsRegisters[(int)offset.Month]);
                    OneWordModBusValue valYear = new OneWordModBusValue(modBusValue.ValueAsRegisters[(int)offset.Year]);
                    OneWordModBusValue valHour = new OneWordModBusValue(modBusValue.ValueAsRegisters[(int)offset.Hours]);

                    OneWordModBusValue valMinute = new OneWordModBusValue(modBusValue.ValueAsRegisters[(int)offset.Minutes]);
                    OneWordModBusValue valSecond = new OneWordModBusValue(modBusValue.ValueAsRegisters[(int)offset.Seconds]);
                    OneWordModBusValue valMillisecond = new OneWordModBusValue(modBusValue.ValueAsRegisters[(int)offset.Milliseconds]);

                    (m_serviceValue as CDateTime).DateTimeValue = new DateTime((valYear.IntValue % 100) + 2000, (int)valMonth.IntValue, (int)valDay.IntValue, (int)valHour.IntValue, (int)valMinute.IntValue, (int)valSecond.IntValue, (int)valMillisecond.IntValue);
                    return;
                }
                catch
                {
                    (m_serviceValue as CDateTime).DateTimeValue = null;
                }
            }
        }

        /// <summary>
        /// A new seven-register array is always allocated. When DateTimeValue is null it stays all
        /// zeros. The base call receives the original CValue either way.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            CDateTime newDateTimeValue = newValue as CDateTime;
            if (newDateTimeValue != null)
            {
                ModBusValue _newProbValue = m_protoValue as ModBusValue;
                _newProbValue.ValueAsRegisters = new ushort[7];
                if (newDateTimeValue.DateTimeValue.HasValue)
                {
                    _newProbValue.ValueAsRegisters[(int)offset.Day] = (ushort)newDateTimeValue.DateTimeValue.Value.Day;
                    _newProbValue.ValueAsRegisters[(int)offset.Month] = (ushort)newDateTimeValue.DateTimeValue.Value.Month;
                    // Keeps only the last two digits: 2024 - 2024 / 100 * 100 = 2024 - 2000 = 24.
                    _newProbValue.ValueAsRegisters[(int)offset.Year] = (ushort)(newDateTimeValue.DateTimeValue.Value.Year - newDateTimeValue.DateTimeValue.Value.Year / 100 * 100);
                    _newProbValue.ValueAsRegisters[(int)offset.Hours] = (ushort)newDateTimeValue.DateTimeValue.Value.Hour;
                    _newProbValue.ValueAsRegisters[(int)offset.Minutes] = (ushort)newDateTimeValue.DateTimeValue.Value.Minute;
                    _newProbValue.ValueAsRegisters[(int)offset.Seconds] = (ushort)newDateTimeValue.DateTimeValue.Value.Second;
                    _newProbValue.ValueAsRegisters[(int)offset.Milliseconds] = (ushort)newDateTimeValue.DateTimeValue.Value.Millisecond;
                }
            }
            base.SetServiceValue(newValue, param);
        }

        /// <summary>
        /// Write value of service
        /// </summary>
        /// <param name="s_dev_name">Le nom du device</param>
        /// <param name="service">Le service dont il faut ecrire la valeur</param>
        /// <param name="value">La valeur a ecrire pour le service</param>
        /// <param name="protocol">Le protocole de communication</param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ServiceModBusCfg svc = service as ServiceModBusCfg;
            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;

            // Il faut deverouille le registre avant de pouvoir ecrire notre valeur
            ModBusValue _newProbValue = new ModBusValue(new ushort[] { UNLOCK_CODE });
            // If the service is not available, nothing is written and the result carries the
            // "module not present" message.
            if (CheckTheAvailablityOfThisService(service, protocol))
            {
                // This first unlock acts as a gate. Its success becomes a CmdResultOK, and its
                // failure becomes ERR_CMD_FAILED.
                res = protocolMB.Write(s_dev_name, svc, UNLOCK_ADDRESS, _newProbValue.ValueAsRegisters);
                if (res != null && res.Success)
                {
                    res = new CmdResultOK(s_dev_name, svc.ServiceName, value);
                }
                else
                {
                    res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                }
                if (res == null)
                {
                    res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_UNKNOWN);
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, (int)ErrCode.ERR_CMD_UNKNOWN, string.Format("Device is not in good configuration, respective module not present"));
            }
            if (res.Success)
            {
                // Clears cached time zone data so that TimeZoneInfo.Local below reflects the
                // current system settings.
                TimeZoneInfo.ClearCachedData();
                // When IsSendCurrentDateTime is set, the value is replaced with the PC's current
                // time. SetServiceValue then re-encodes the registers before the base class writes
                // them.
                if ((value as CDateTime).IsSendCurrentDateTime)
                {
                    (value as CDateTime).DateTimeValue = DateTime.Now;
                    SetServiceValue(value);
                }
                // The base class performs the actual date register write.
                res = base.WriteServiceForced(s_dev_name, service, value, protocol);
                if (res != null && res.Success)
                {
                    // Il faut deverouille le registre avant de pouvoir ecrire notre valeur
                    res = protocolMB.Write(s_dev_name, svc, UNLOCK_ADDRESS, _newProbValue.ValueAsRegisters);
                    if (res != null && res.Success)
                    {
                        // BaseUtcOffset excludes daylight saving. For example, UTC+05:30 is 330
                        // minutes, or 19800 seconds, which GetWordsFromTwoWordsValue splits into
                        // two words.
                        TimeSpan timeDifference = TimeZoneInfo.Local.BaseUtcOffset;
                        int timeDifferenceInSeconds = ((int)timeDifference.TotalMinutes) * 60;
                        ushort[] timeDifferenceInRaw = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(timeDifferenceInSeconds);
                        ushort[] rawValue = new ushort[2];
                        rawValue[0] = timeDifferenceInRaw[0];
                        rawValue[1] = timeDifferenceInRaw[1];
                        res = protocolMB.Write(s_dev_name, svc, TIMEZONE_REGISTER_ADDRESS, rawValue);
                        // If the timezone write fails, the protocol's own result is returned
                        // unchanged.
                        if (res != null && res.Success)
                        {
                            res = DirisValueCommonUtilityFunctions.SaveRegister(s_dev_name, svc, value, protocol);
                            if (res != null && res.Success)
                            {
                                // on retourne une derniere valeur positive
                                m_serviceValue = value;
                                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                            }
                            else
                            {
                                res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                            }
                        }
                    }
                    else
                    {
                        res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                    }
                }
                else
                {
                    res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                }
            }
            return res;
        }
    }
}
