/*
 * Reads and writes the setup of three digital inputs on a Modbus device as one block of six
 * registers: three function codes, then three open/closed states. ReadServiceForced decodes the
 * block through GetInputFunction and GetInputType into three CfgInput entries in the shared
 * m_serviceValue. Each entry also gets a list of offered functions, chosen by comparing the
 * firmware version with m_ExtendedJBusVersion. WriteServiceForced runs the reverse path: an
 * optional unlock, then encoding the first three inputs with GetInputFunctionValue and
 * GetInputTypeValue, one write at m_Address, and a save only after that write succeeds.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Handles three digital inputs. The block holds the three function codes in registers 0-2 and
    /// the three input states in registers 3-5.
    /// </summary>
    public class DirisValueInputsConfigurationATySpM : DirisValueInputsConfigurationATySp
    {
        /// <summary>
        /// Prefix joined to an enum member name to build each EnumStringId; for example, it plus
        /// "AlarmReset" gives "SwitchInputFunction_AlarmReset".
        /// </summary>
        private string SwitchInputFunctionstr = "SwitchInputFunction_";

        /// <summary>
        /// The base constructor runs first with the XML node, and then both value holders are
        /// replaced. ReadServiceForced casts m_serviceValue to CSectionContentInputsATyS, so this
        /// assignment is what lets that cast give a non-null object.
        /// </summary>
        public DirisValueInputsConfigurationATySpM(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentInputsATyS();
        }

        #region CValue

        /// <summary>
        /// This override ignores cacheParam and changes nothing; in this class the inputs are
        /// filled by ReadServiceForced instead.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        #endregion

        #region Read

        /// <summary>
        /// On success the result wraps ServiceValue, which holds the three inputs just decoded. On
        /// a failed read it carries DIRIS_E_DATAREAD and the slave address.
        /// </summary>
        public override Rennetix.Services.ICmdResult ReadServiceForced(
            string s_dev_name,
            Object param)
        {
            ICmdResult result;

            // The protocol must be a ProtocolModBus: the as-cast gives null otherwise, and the
            // ReadOperation call below would then throw.
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentInputsATyS serviceValue = m_serviceValue as CSectionContentInputsATyS;

            CfgInput cfgInput;
            // The firmware version decides whether the two contactor functions are offered; an
            // m_ExtendedJBusVersion of 0 turns the extended list off.
            double jbusVersion = DirisValueCommonUtilityFunctions.GetJBUSVesrionInRawValue(Cfg, Protocol);
            // A null return is the failure case handled in the else branch. A non-null block must
            // hold at least six registers, because indices 0 to 5 are read. Example: {2, 0, 22, 1,
            // 0, 0} gives input 1 AlarmReset/Open, input 2 NotAssinged/Closed and input 3
            // ContactorAvailable/Closed.
            ushort[] data = protocolModBus.ReadOperation(m_Address, m_Length);

            if (data != null)
            {
                // Inputs are cleared first, so each new read leaves exactly three entries in
                // serviceValue.Inputs.
                serviceValue.Inputs.Clear();
                // The count of three is fixed here and in the write loop; it is not taken from
                // m_Length.
                for (int index = 0; index < 3; index++)
                {
                    cfgInput = new CfgInput();

                    // IsExternal and IsAvailable are set to fixed values on every read; the device
                    // block has no register for them.
                    cfgInput.IsExternal = false;
                    cfgInput.IsAvailable = true;
                    // The function code is decoded whatever the firmware version, so codes 22 and
                    // 23 still read as the contactor functions even when the base list below
                    // leaves them out.
                    cfgInput.InputFunction = this.GetInputFunction(data[index]);
                    // Every input gets its own new list, because each call below builds a fresh
                    // one.
                    if (jbusVersion >= m_ExtendedJBusVersion && m_ExtendedJBusVersion != 0)
                    {
                        cfgInput.AvailableInputFunctions = this.GetExtendedJBusVersionInputFunctionList();
                    }
                    else
                    {
                        cfgInput.AvailableInputFunctions = this.GetAvailbleInputFunctionList();
                    }

                    // The state of input n sits three registers after its function code; for
                    // example, input 2 has its code in data[1] and its state in data[4].
                    cfgInput.InputState = this.GetInputType(data[index + 3]);
                    // IndexNumber is 1-based, so registers 0-2 map to inputs 1-3.
                    cfgInput.IndexNumber = index + 1;

                    serviceValue.Inputs.Add(cfgInput);
                }

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // The earlier Inputs are cleared only inside the success branch, so a failed read
                // leaves the previous entries in the service value.
                result = new CmdResult(s_dev_name, Cfg.ServiceName,
                    (int)Error_Code.DIRIS_E_DATAREAD,
                    string.Format("Unable to read the data for slave {0}", protocolModBus.SlaveAddress));
            }

            return result;
        }

        /// <summary>
        /// The register codes must stay in step with GetInputFunctionValue; unknown codes read as
        /// NotAssinged.
        /// </summary>
        private SwitchInputFunction GetInputFunction(
            ushort regVal)
        {
            // The register code is the position in this table, from 0 to 23; for example, 14 gives
            // NorBlockedIgnoreLoad1OnRemote.
            switch (regVal)
            {
                case 0:
                    return SwitchInputFunction.NotAssinged;
                case 1:
                    return SwitchInputFunction.AlarmDisplay;
                case 2:
                    return SwitchInputFunction.AlarmReset;
                case 3:
                    return SwitchInputFunction.PeakPowerReset;
                case 4:
                    return SwitchInputFunction.PeakDemandReset;
                case 5:
                    return SwitchInputFunction.PartialEnergyReset;
                case 6:
                    return SwitchInputFunction.HourCounterReset;
                case 7:
                    return SwitchInputFunction.TimeSetting;
                case 8:
                    return SwitchInputFunction.ChangeTariffs;
                case 9:
                    return SwitchInputFunction.MaximeterDemandPeriodSynchronization;
                case 10:
                    return SwitchInputFunction.NotBlocked;
                case 11:
                    return SwitchInputFunction.NorBlockedIgnoreON;
                case 12:
                    return SwitchInputFunction.NorBlockedIgnoreOnLoad1;
                case 13:
                    return SwitchInputFunction.NorBlockedIgnoreOnLoad2;
                case 14:
                    return SwitchInputFunction.NorBlockedIgnoreLoad1OnRemote;
                case 15:
                    return SwitchInputFunction.NorBlockedIgnoreLoad2OnRemote;
                case 16:
                    return SwitchInputFunction.Inverter;
                case 17:
                    return SwitchInputFunction.WithPulse;
                case 18:
                    return SwitchInputFunction.NorNotBlocked;
                case 19:
                    return SwitchInputFunction.ServiceInput;
                case 20:
                    return SwitchInputFunction.EnergyIntegratingPeriodSynchronization;
                case 21:
                    return SwitchInputFunction.TestBattery;
                // Codes 22 and 23 are the two functions that only
                // GetExtendedJBusVersionInputFunctionList offers.
                case 22:
                    return SwitchInputFunction.ContactorAvailable;
                case 23:
                    return SwitchInputFunction.ContactorNotAvailable;
                // A code of 24 or more lands here and reads the same as code 0. Writing it back
                // therefore stores 0, not the original code.
                default:
                    return SwitchInputFunction.NotAssinged;
            }
        }

        /// <summary>
        /// Only 1 means Open; every other value reads as Closed, and that matches
        /// GetInputTypeValue, which writes Closed as 0.
        /// </summary>
        private InputType GetInputType(
            ushort regval)
        {
            // A register value of 2 or more is not rejected; it reads as Closed, the same as 0.
            if (regval == 1)
                return InputType.Open;

            return InputType.Closed;
        }

        /// <summary>
        /// Returns the available input function list
        /// </summary>
        /// <returns>List of available functions</returns>
        private IList<EnumValue> GetAvailbleInputFunctionList()
        {
            // The CfgInput is only a holder for the list. Each call builds and returns a new List,
            // so a caller can add to the result without touching lists handed out earlier.
            CfgInput cfgInput = new CfgInput();
            cfgInput.AvailableInputFunctions = new List<EnumValue>();

            // Entries keep this insertion order rather than register-code order. Each Value holds
            // the SwitchInputFunction integer, not the register code; GetInputFunctionValue does
            // that translation on write. The 22 entries cover codes 0 to 21.
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NorBlockedIgnoreLoad1OnRemote, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NorBlockedIgnoreLoad1OnRemote.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NorBlockedIgnoreLoad2OnRemote, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NorBlockedIgnoreLoad2OnRemote.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.PartialEnergyReset, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.PartialEnergyReset.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.PeakDemandReset, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.PeakDemandReset.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.Inverter, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.Inverter.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.WithPulse, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.WithPulse.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.AlarmDisplay, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlarmDisplay.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TestBattery, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TestBattery.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.HourCounterReset, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.HourCounterReset.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NotAssinged, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NotAssinged.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NorNotBlocked, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NorNotBlocked.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.ServiceInput, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ServiceInput.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.ChangeTariffs, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ChangeTariffs.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NorBlockedIgnoreON, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NorBlockedIgnoreON.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NorBlockedIgnoreOnLoad1, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NorBlockedIgnoreOnLoad1.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NorBlockedIgnoreOnLoad2, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NorBlockedIgnoreOnLoad2.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.EnergyIntegratingPeriodSynchronization, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.EnergyIntegratingPeriodSynchronization.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.TimeSetting, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.TimeSetting.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.MaximeterDemandPeriodSynchronization, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.MaximeterDemandPeriodSynchronization.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.NotBlocked, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.NotBlocked.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.PeakPowerReset, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.PeakPowerReset.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.AlarmReset, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.AlarmReset.ToString() });

            return cfgInput.AvailableInputFunctions;
        }

        /// <summary>
        /// Returns the available input function list
        /// for the extended JBus version
        /// </summary>
        /// <returns>list of available input functions</returns>
        private IList<EnumValue> GetExtendedJBusVersionInputFunctionList()
        {
            CfgInput cfgInput = new CfgInput();
            // This starts from a fresh base list, so adding the contactor entries never changes
            // the list given to inputs that use the base set.
            cfgInput.AvailableInputFunctions = GetAvailbleInputFunctionList();
            // The two contactor entries are appended after the 22 base entries, which gives 24.
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.ContactorAvailable, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ContactorAvailable.ToString() });
            cfgInput.AvailableInputFunctions.Add(new EnumValue() { Value = (int)SwitchInputFunction.ContactorNotAvailable, EnumStringId = SwitchInputFunctionstr + SwitchInputFunction.ContactorNotAvailable.ToString() });

            return cfgInput.AvailableInputFunctions;
        }

        #endregion

        #region Write

        /// <summary>
        /// Unlike the read, this method uses the protocol and service passed in, not the Protocol
        /// and Cfg properties. Example: inputs AlarmReset/Open, NotAssinged/Closed and
        /// TestBattery/Closed are encoded as {2, 0, 21, 1, 0, 0}.
        /// </summary>
        public override Rennetix.Services.ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // The null start matters: with m_IsUnlockRequired of 1, only a non-null successful
            // unlock result lets the write run.
            ICmdResult result = null;

            // Six registers in all: three functions followed by three states, in the same layout
            // as the read.
            ushort[] data = new ushort[6];
            // These as-casts give null on a type mismatch. A null pmb throws at Write, while smbc
            // is handed on to UnlockRegister and Write as it is.
            ProtocolModBus.ProtocolModBus pmb = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg smbc = service as ServiceModBusCfg;
            CSectionContentInputsATyS inputs = value as CSectionContentInputsATyS;

            if (inputs != null)
            {
                // When m_IsUnlockRequired is 1, the registers must be unlocked before they can be
                // written. Any value other than 0 or 1 skips the write and ends in
                // GEN_INVALID_PARAM.
                if (m_IsUnlockRequired == 1)
                {
                    // UnlockRegister receives the inputs value and the protocol passed in. Its
                    // result is the one that decides whether the registers are written.
                    result = this.UnlockRegister(s_dev_name, smbc, inputs, protocol);
                }

                if (m_IsUnlockRequired == 0 || (result != null && result.Success))
                {
                    // Inputs must contain at least three entries, or the indexing throws. Only the
                    // first three are written.
                    for (int index = 0; index < 3; index++)
                    {
                        // The loop reads the first three entries in list order, not by
                        // IndexNumber. Entries must therefore be ordered input 1, 2, 3 for each
                        // code to reach its own register.
                        data[index] = this.GetInputFunctionValue(inputs.Inputs[index].InputFunction);
                        data[index + 3] = this.GetInputTypeValue(inputs.Inputs[index].InputState);
                    }

                    // All six registers go out in one Write call starting at m_Address, matching
                    // the block that the read fetches from the same address.
                    result = pmb.Write(s_dev_name, smbc, m_Address, data);
                }

                // The settings are saved only after a successful write. Any earlier failure,
                // whether in the unlock or the write, is reported as GEN_INVALID_PARAM, and the
                // device's error is dropped.
                if (result != null && result.Success)
                {
                    // SaveRegister gets the original service and value, not the cast objects. Its
                    // result becomes the method's result, so a save failure is returned as
                    // SaveRegister reports it.
                    result = this.SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, (int)Error_Code.GEN_INVALID_PARAM);
                }
            }
            else
            {
                // A value that is null or not a CSectionContentInputsATyS returns
                // GEN_INVALID_PARAM before any unlock or write reaches the device.
                result = new CmdResult(s_dev_name, service.ServiceName, (int)Error_Code.GEN_INVALID_PARAM);
            }

            return result;
        }

        /// <summary>
        /// This is the reverse of GetInputFunction. Values it does not know are written as 0,
        /// NotAssinged.
        /// </summary>
        private ushort GetInputFunctionValue(
            SwitchInputFunction inputFunction)
        {
            // Each case returns the same number GetInputFunction maps from, so a read followed by
            // a write keeps the code. For example, ChangeTariffs reads from 8 and writes back as
            // 8.
            switch (inputFunction)
            {
                case SwitchInputFunction.NotAssinged:
                    return 0;
                case SwitchInputFunction.AlarmDisplay:
                    return 1;
                case SwitchInputFunction.AlarmReset:
                    return 2;
                case SwitchInputFunction.PeakPowerReset:
                    return 3;
                case SwitchInputFunction.PeakDemandReset:
                    return 4;
                case SwitchInputFunction.PartialEnergyReset:
                    return 5;
                case SwitchInputFunction.HourCounterReset:
                    return 6;
                case SwitchInputFunction.TimeSetting:
                    return 7;
                case SwitchInputFunction.ChangeTariffs:
                    return 8;
                case SwitchInputFunction.MaximeterDemandPeriodSynchronization:
                    return 9;
                case SwitchInputFunction.NotBlocked:
                    return 10;
                case SwitchInputFunction.NorBlockedIgnoreON:
                    return 11;
                case SwitchInputFunction.NorBlockedIgnoreOnLoad1:
                    return 12;
                case SwitchInputFunction.NorBlockedIgnoreOnLoad2:
                    return 13;
                case SwitchInputFunction.NorBlockedIgnoreLoad1OnRemote:
                    return 14;
                case SwitchInputFunction.NorBlockedIgnoreLoad2OnRemote:
                    return 15;
                case SwitchInputFunction.Inverter:
                    return 16;
                case SwitchInputFunction.WithPulse:
                    return 17;
                case SwitchInputFunction.NorNotBlocked:
                    return 18;
                case SwitchInputFunction.ServiceInput:
                    return 19;
                case SwitchInputFunction.EnergyIntegratingPeriodSynchronization:
                    return 20;
                case SwitchInputFunction.TestBattery:
                    return 21;
                // No firmware check is made here, so the contactor codes 22 and 23 are written
                // even where the read would offer only the base list.
                case SwitchInputFunction.ContactorAvailable:
                    return 22;
                case SwitchInputFunction.ContactorNotAvailable:
                    return 23;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Open gives 1 and every other InputType gives 0. Example: a register read as 2 becomes
        /// Closed and is written back as 0.
        /// </summary>
        private ushort GetInputTypeValue(
            InputType type)
        {
            if (type == InputType.Open)
                return 1;

            return 0;
        }

        #endregion
    }
}
