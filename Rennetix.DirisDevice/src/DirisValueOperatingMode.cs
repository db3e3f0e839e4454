/*
 * Reads and sets the device's current operating mode through single Modbus registers.
 * ReadServiceForced decodes values[0] of the block at m_Address into the CSwitchOperatingMode held
 * in m_serviceValue. WriteServiceForced sends one command code to the separate address
 * m_Address_Write, optionally preceded by UnlockRegister and followed by SaveRegister. The two
 * directions use different code sets: reading recognises 0, 1, 16, 32 and 64, while writing sends
 * only 3, 4 or 5.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.DirisDevice.Helpers;

namespace Rennetix.DirisDevice
{
    public class DirisValueOperatingMode : DirisValueATySPConfiguration
    {

        public DirisValueOperatingMode(XElement xml_node_param)
            :base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchOperatingMode();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus m = Protocol as ProtocolModBus.ProtocolModBus;
            CSwitchOperatingMode regView = m_serviceValue as CSwitchOperatingMode;

            ushort[] values = m.ReadOperation(
                m_Address,
                m_Length, null);

            if (null != values)
            {
                regView.CurrentOperatingMode = GetCurrentOperatingMode(values[0]);
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName,
                    DeviceErr.ERR_DEV_UNABLE_TO_EXECUTE,
                    string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Unknown values fall back to Load, and so does any sum of the listed codes; e.g. 64 reads
        /// as OFF, but 65 reads as Load.
        /// </summary>
        SwitchOperatingMode GetCurrentOperatingMode(ushort currentOperatingMode)
        {
            SwitchOperatingMode TempCurrentOperatingMode = SwitchOperatingMode.Load;

            switch (currentOperatingMode)
            {
                case 0:
                    TempCurrentOperatingMode = SwitchOperatingMode.TestThreePhasesOnLoad2;
                    break;
                case 1:
                    TempCurrentOperatingMode = SwitchOperatingMode.TestThreePhasesOnLoad1;
                    break;
                case 16:
                    TempCurrentOperatingMode = SwitchOperatingMode.Load;
                    break;
                case 32:
                    TempCurrentOperatingMode = SwitchOperatingMode.TestThreePhasesNoLoad;
                    break;
                case 64:
                    TempCurrentOperatingMode = SwitchOperatingMode.OFF;
                    break;
            }

            return TempCurrentOperatingMode;
        }


        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            ushort[] data = new ushort[1];

            ProtocolModBus.ProtocolModBus m = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg cfgSMB = service as ServiceModBusCfg;
            CSwitchOperatingMode obj = value as CSwitchOperatingMode;

            if (null != obj)
            {
                // When an unlock is required, a failed unlock leaves result failed, so the write
                // below is skipped.
                if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_YES)
                {
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                }

                // If m_IsUnlockRequired is neither REQUIRED_YES nor REQUIRED_NO, result stays null
                // and the method ends with ERR_INVALID_PARAM.
                if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_NO
                    || (null != result && result.Success))
                {
                    data[0] = GetValueFromCurrnetOperatingMode(obj.CurrentOperatingMode);
                    result = m.Write(s_dev_name, service as ServiceModBusCfg, m_Address_Write, data);
                }

                // SaveRegister runs only after a successful write, and its result is returned; any
                // earlier failure becomes a generic ERR_INVALID_PARAM.
                if (null != result && result.Success)
                {
                    result = SaveRegister(s_dev_name, cfgSMB, value, protocol);
                }
                else
                {
                    result = new CmdResult(s_dev_name,
                        service.ServiceName, Error.ERR_INVALID_PARAM);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name,
                    service.ServiceName, Error.ERR_INVALID_PARAM);
            }

            return result;

        }

        /// <summary>
        /// Only three modes have a command code. The two on-load test modes, and any other member,
        /// fall through to 3, the same code as Load; e.g. TestThreePhasesOnLoad1 sends 3. OFF is
        /// written as 4, but it is read back as 64.
        /// </summary>
        private ushort GetValueFromCurrnetOperatingMode(SwitchOperatingMode setOperatingMode)
        {
            ushort TempValue = 3;

            switch (setOperatingMode)
            {
                case SwitchOperatingMode.Load:
                    TempValue = 3;
                    break;
                case SwitchOperatingMode.OFF:
                    TempValue = 4;
                    break;
                case SwitchOperatingMode.TestThreePhasesNoLoad:
                    TempValue = 5;
                    break;
            }

            return TempValue;
        }

    }
}
