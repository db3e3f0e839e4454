/*
 * Converts between a six-register Modbus block and a CDateTime, in the order day, month, year,
 * hour, minute, second, with the year kept as two digits. SetServiceValue fills the registers from
 * a CDateTime, WriteServiceForced sends those cached registers, and UpdateServiceValue rebuilds
 * the CDateTime from them. Forced reads and writes both run CheckTheAvailablityOfThisService first
 * and return a -1 CmdResult when it fails.
 */
using System;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValueCurDateTime : DeviceValue
    {
        public DirisValueCurDateTime()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CDateTime();
        }


        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ModBusValue modBusValue = m_protoValue as ModBusValue;
            // With no registers held nothing changes and the previous DateTimeValue stays.
            if ((modBusValue != null)&&(modBusValue.ValueAsRegisters!= null))
            {
                try
                {
                    // Needs six registers. The year is taken modulo 100 plus 2000, so a stored 31
                    // or 131 both give 2031. A bad field such as month 13 or too few registers
                    // throws, and the catch sets DateTimeValue to null.
                    var uiDay = new OneWordModBusValue(modBusValue.ValueAsRegisters[0]);
                    var uiMonth = new OneWordModBusValue(modBusValue.ValueAsRegisters[1]);
                    var uiYear = new OneWordModBusValue(modBusValue.ValueAsRegisters[2]);
                    var uiHour = new OneWordModBusValue(modBusValue.ValueAsRegisters[3]);
                    var uiMinute = new OneWordModBusValue(modBusValue.ValueAsRegisters[4]);
                    var uiSecond = new OneWordModBusValue(modBusValue.ValueAsRegisters[5]);

                    (m_serviceValue as CDateTime).DateTimeValue = new DateTime(uiYear.IntValue % 100 + 2000, uiMonth.IntValue, uiDay.IntValue, uiHour.IntValue, uiMinute.IntValue, uiSecond.IntValue);
                }
                catch
                {
                    (m_serviceValue as CDateTime).DateTimeValue = null;
                }
            }
        }



        /// <summary>
        /// Uses the inherited Cfg and Protocol rather than parameters and passes null as the
        /// protocol's extra parameter.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {

            ICmdResult cmdResult = null;

            if (CheckTheAvailablityOfThisService(Cfg, Protocol))
            {

                cmdResult = Protocol.ReadServiceForced(s_dev_name, Cfg, null);
            }
            else
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));

            return cmdResult;
        }

        /// <summary>
        /// Allocates a new six-register array on each CDateTime call; a null DateTimeValue leaves
        /// all six at zero, and non-CDateTime values leave the registers untouched.
        /// </summary>
        public override void SetServiceValue(CValue newValue, Object param = null)
        {
            if (newValue is CDateTime)
            {
                ModBusValue modBusVal = m_protoValue as ModBusValue;
                modBusVal.ValueAsRegisters = new UInt16[6];
                if ((newValue as CDateTime).DateTimeValue != null)
                {
                    modBusVal.ValueAsRegisters[0] = (UInt16)((newValue as CDateTime).DateTimeValue.Value.Day);
                    modBusVal.ValueAsRegisters[1] = (UInt16)((newValue as CDateTime).DateTimeValue.Value.Month);
                    // Year minus its hundreds, which is Year mod 100: 2031 - 2000 = 31.
                    modBusVal.ValueAsRegisters[2] = (UInt16)((newValue as CDateTime).DateTimeValue.Value.Year - ((newValue as CDateTime).DateTimeValue.Value.Year / 100) * 100);
                    modBusVal.ValueAsRegisters[3] = (UInt16)((newValue as CDateTime).DateTimeValue.Value.Hour);
                    modBusVal.ValueAsRegisters[4] = (UInt16)((newValue as CDateTime).DateTimeValue.Value.Minute);
                    modBusVal.ValueAsRegisters[5] = (UInt16)((newValue as CDateTime).DateTimeValue.Value.Second);
                }
            }
            base.SetServiceValue(newValue, param);
        }
        
        /// <summary>
        /// Writes the registers cached by SetServiceValue, not ones built from value, so
        /// SetServiceValue must run with the same value first. Codes: -2 for a non-CDateTime or a
        /// missing date, config or registers; -1 when Write returns null or the availability check
        /// fails; a successful write becomes a CmdResultOK carrying value.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ServiceModBusCfg modbusService = service as ServiceModBusCfg;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ModBusValue modBusVal = m_protoValue as ModBusValue;

            if (CheckTheAvailablityOfThisService(service, protocol))
            {

                if (value is CDateTime)
                {
                    if (((value as CDateTime).DateTimeValue != null) && (modbusService != null) && (modBusVal != null) && (modBusVal.ValueAsRegisters != null))
                    {
                        cmdResult = proto.Write(s_dev_name, modbusService, modbusService.StartAddress, modBusVal.ValueAsRegisters);
                        if ((cmdResult != null) && (cmdResult.Success))
                            cmdResult = new CmdResultOK(s_dev_name, modbusService.ServiceName, value);
                    }
                    else
                        cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);

                }
                else
                    cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -2);

                if (cmdResult == null)
                {
                    cmdResult = new CmdResult(s_dev_name, modbusService.ServiceName, -1);
                }
            }
            else
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, -1, string.Format("Device is not in good configuration, respective module not present"));

            return cmdResult;
        }
        
  
    }
}
