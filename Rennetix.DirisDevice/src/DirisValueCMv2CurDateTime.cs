/*
 * Maps a date and time onto six Modbus registers holding, in order, day, month, century, year
 * within the century, hour and minute. UpdateServiceValue decodes the registers cached in
 * m_protoValue into the CDateTime service value. SetServiceValue encodes a new CDateTime into
 * those same registers before passing it to the base class. WriteServiceForced sends whatever
 * registers m_protoValue currently holds to the configured start address. It does not encode its
 * value argument itself, so the registers must be filled first.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueCMv2CurDateTime : DeviceValue
    {
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue reQValue = m_protoValue as ModBusValue;
            if (reQValue != null)
            {
                if (reQValue.ValueAsRegisters != null)
                {
                    try
                    {
                        // Needs at least six registers. A shorter array, or fields that form no
                        // valid date such as month 0, throws inside the try and leaves the service
                        // value null.
                        OneWordModBusValue d_of_m = new OneWordModBusValue(reQValue.ValueAsRegisters[0]);
                        OneWordModBusValue month = new OneWordModBusValue(reQValue.ValueAsRegisters[1]);
                        OneWordModBusValue y_of_i = new OneWordModBusValue(reQValue.ValueAsRegisters[2]);
                        OneWordModBusValue y_of_d = new OneWordModBusValue(reQValue.ValueAsRegisters[3]);
                        OneWordModBusValue h = new OneWordModBusValue(reQValue.ValueAsRegisters[4]);
                        OneWordModBusValue min = new OneWordModBusValue(reQValue.ValueAsRegisters[5]);

                        ((m_serviceValue as CDateTime)).DateTimeValue = new DateTime(y_of_d.IntValue + y_of_i.IntValue * 100, month.IntValue, d_of_m.IntValue, h.IntValue, min.IntValue,0);
                    } 
                    catch(Exception) { ((m_serviceValue as CDateTime)).DateTimeValue = null; }
                }
            }
        }

        public override void SetServiceValue(CValue newValue, object param = null)
        {
            CDateTime reQValue = newValue as CDateTime;
            if (reQValue != null)
            {
                    ModBusValue reT = m_protoValue as ModBusValue;
                    // A fresh six-register array replaces the old one. When there is no date value
                    // it stays all zeros.
                    reT.ValueAsRegisters = new ushort[6];
                    if (reQValue.DateTimeValue.HasValue)
                    {
                        reT.ValueAsRegisters[0] = (ushort)reQValue.DateTimeValue.Value.Day;
                        reT.ValueAsRegisters[1] = (ushort)reQValue.DateTimeValue.Value.Month;
                        // Example: year 2024 gives 20 here and 2024 - 20 * 100 = 24 in the next
                        // register. Seconds are not stored.
                        reT.ValueAsRegisters[2] = (ushort)(reQValue.DateTimeValue.Value.Year / 100);
                        reT.ValueAsRegisters[3] = (ushort)(reQValue.DateTimeValue.Value.Year - ((reQValue.DateTimeValue.Value.Year / 100) * 100));
                        reT.ValueAsRegisters[4] = (ushort)reQValue.DateTimeValue.Value.Hour;
                        reT.ValueAsRegisters[5] = (ushort)reQValue.DateTimeValue.Value.Minute;    
                    }
            }
            base.SetServiceValue(newValue, param);
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmd_result = null;
            ServiceModBusCfg serviceModBus_cfg = service as ServiceModBusCfg;
            var prot = protocol as ProtocolModBus.ProtocolModBus;
            var modval = m_protoValue as ModBusValue;

            if(value is CDateTime){
                if (!(value as CDateTime).DateTimeValue.HasValue || (null == serviceModBus_cfg) || (null == modval) || (null == modval.ValueAsRegisters))
                {
                    cmd_result = new CmdResult(s_dev_name, serviceModBus_cfg.ServiceName, CmdResult.ERROR_INVALID_PARAMETER);
                }
                else
                {
                    cmd_result = prot.Write(s_dev_name, serviceModBus_cfg, serviceModBus_cfg.StartAddress, modval.ValueAsRegisters);
                    // Only a successful write becomes an OK result carrying the requested value. A
                    // failed result from the protocol is returned as is, and a null one becomes
                    // error code -1 below.
                    if ((null != cmd_result) && (cmd_result.Success == true))
                        cmd_result = new CmdResultOK(s_dev_name, serviceModBus_cfg.ServiceName, value);
                }
            }
            else
            {
                cmd_result = new CmdResult(s_dev_name, serviceModBus_cfg.ServiceName, CmdResult.ERROR_INVALID_PARAMETER);
            }
            if (null == cmd_result)
            {
                cmd_result = new CmdResult(s_dev_name, serviceModBus_cfg.ServiceName, -1);
            }

            return cmd_result;
        }

        /// <summary>
        /// Creates the ModBusValue and CDateTime that the other methods cast m_protoValue and
        /// m_serviceValue back to.
        /// </summary>
        public DirisValueCMv2CurDateTime()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CDateTime();
        }
    }
}
