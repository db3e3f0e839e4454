/*
 * Reads and writes the settings of two inputs as one block of Modbus registers, using the address
 * and length the base class takes from XML. Registers are interleaved by field: words 0 and 1 hold
 * the input types, 2 and 3 the labels, 4 and 5 the active states, and word 6 an alarm time for the
 * first input only. Reading decodes each word through a switch into an enum and builds two
 * CfgInputA17IN objects. Writing runs the inverse switches and sends seven words back in one call.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Modules;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueA17INInputsConfiguration : DirisValueDirisMeterA17Configuration
    {
        #region Fields

        /// <summary>
        /// Prefixes joined to an enum member name to form the string ids of the offered choices,
        /// e.g. InputCfgStr plus ConfigAlert gives "InputCfg_ConfigAlert".
        /// </summary>
        protected const string InputCfgStr = "InputCfg_";
        protected const string InputLabelStr = "InputLabel_";
        protected const string ActiveStateStr = "ActiveState_";

        /// <summary>
        /// Alarm time given to the second input, which has no register of its own for it.
        /// </summary>
        private const int ZERO = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the Modbus value container and the inputs content object that ReadServiceForced
        /// later casts back and fills.
        /// </summary>
        public DirisValueA17INInputsConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentInputsA17();
        }
        #endregion

        #region Device Value Overrides

        /// <summary>
        /// Left empty; the inputs content is filled only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult readResult;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentInputsA17 cfg = m_serviceValue as CSectionContentInputsA17;
            // The list is replaced before the read, so a failed read leaves the service value with
            // no inputs rather than stale ones.
            cfg.Inputs = new List<CfgInputA17IN>();
           
            // One read of m_Length words from m_Address; the indexing below needs at least seven
            // words back.
            ushort[] res = proto.ReadOperation(m_Address, m_Length);
            if (res != null)
            {
                CfgInputA17IN input = new CfgInputA17IN();
                input.InputType = GetInputType(res[0]);
                input.InputLabel = GetInputLabel(res[2]);
                input.InputActiveState = GetInputActiveState(res[4]);
                // Word 6 holds the alarm time in tenths, e.g. a register value of 25 becomes 2.5.
                input.AlarmSpecifiedTime = (res[6]) / 10.0;
                cfg.Inputs.Add(input);
                input = new CfgInputA17IN();
                input.InputType = GetInputType(res[1]);
                input.InputLabel = GetInputLabel(res[3]);
                input.InputActiveState = GetInputActiveState(res[5]);
                // The lists of selectable types and active states are attached only to the second
                // input.
                input.AvailableInputType = GetAvailableInputType();
                input.AvailableInputActiveState = GetAvailableInputActiveState();
                input.AlarmSpecifiedTime = ZERO;
                cfg.Inputs.Add(input);
                readResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // A null read is reported as DATA_RECEIVED_CORRUPTED, with the emptied inputs list
                // left in place.
                readResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DriverEnumError.DATA_RECEIVED_CORRUPTED, string.Format("Unable to read the data"));
            }
            return readResult;
        }

        /// <summary>
        /// Builds the two active states offered for selection, each with its enum value and a
        /// string id such as "ActiveState_CloseContact". LowPulse and HighPulse can be decoded from
        /// a register but are not offered here. The CfgInputA17IN instance only serves as a holder
        /// for the returned list.
        /// </summary>
        private IList<EnumValue> GetAvailableInputActiveState()
        {
            CfgInputA17IN input = new CfgInputA17IN();
            input.AvailableInputActiveState = new List<EnumValue>();
            input.AvailableInputActiveState = new List<EnumValue>();
            input.AvailableInputActiveState.Add(new EnumValue { Value = (int)ActiveState.OpenContact, EnumStringId = ActiveStateStr + ActiveState.OpenContact.ToString() });
            input.AvailableInputActiveState.Add(new EnumValue { Value = (int)ActiveState.CloseContact, EnumStringId = ActiveStateStr + ActiveState.CloseContact.ToString() });
            return input.AvailableInputActiveState;
        }

        /// <summary>
        /// Builds the three input types offered for selection; TimeOfUse can be decoded by
        /// GetInputType but is not in this list.
        /// </summary>
        private IList<EnumValue> GetAvailableInputType()
        {
            CfgInputA17IN input = new CfgInputA17IN();
            input.AvailableInputType = new List<EnumValue>();
            input.AvailableInputType.Add(new EnumValue { Value = (int)InputCfg.NotUsed, EnumStringId = InputCfgStr + InputCfg.NotUsed.ToString() });
            input.AvailableInputType.Add(new EnumValue { Value = (int)InputCfg.ConfigAlert, EnumStringId = InputCfgStr + InputCfg.ConfigAlert.ToString() });
            input.AvailableInputType.Add(new EnumValue { Value = (int)InputCfg.SyncherGeneration, EnumStringId = InputCfgStr + InputCfg.SyncherGeneration.ToString() });
            return input.AvailableInputType;
        }

        /// <summary>
        /// Maps a type register to InputCfg: values 0 to 3 give NotUsed, ConfigAlert,
        /// SyncherGeneration and TimeOfUse in that order, and any other value falls back to
        /// NotUsed.
        /// </summary>
        private InputCfg GetInputType(ushort regValue)
        {
            InputCfg returnValue = InputCfg.NotUsed;
            switch (regValue)
            {
                case 0:
                    returnValue = InputCfg.NotUsed;
                    break;

                case 1:
                    returnValue = InputCfg.ConfigAlert;
                    break;

                case 2:
                    returnValue = InputCfg.SyncherGeneration;
                    break;

                case 3:
                    returnValue = InputCfg.TimeOfUse;
                    break;


            }
            return returnValue;
        }
        /// <summary>
        /// Maps a label register to InputLabel: 1 is VOID and 2 to 7 are Alarm_1 to Alarm_6, so the
        /// register holds the alarm number plus one (e.g. 4 gives Alarm_3). A value of 0 or above 7
        /// falls back to VOID.
        /// </summary>
        private InputLabel GetInputLabel(ushort regValue)
        {
            InputLabel returnValue = InputLabel.VOID;
            switch (regValue)
            {
                case 1:
                    returnValue = InputLabel.VOID;
                    break;

                case 2:
                    returnValue = InputLabel.Alarm_1;
                    break;

                case 3:
                    returnValue = InputLabel.Alarm_2;
                    break;

                case 4:
                    returnValue = InputLabel.Alarm_3;
                    break;

                case 5:
                    returnValue = InputLabel.Alarm_4;
                    break;

                case 6:
                    returnValue = InputLabel.Alarm_5;
                    break;

                case 7:
                    returnValue = InputLabel.Alarm_6;
                    break;


            }
            return returnValue;
        }

        /// <summary>
        /// Maps an active-state register: 0 is OpenContact, 1 CloseContact, 2 LowPulse and 3
        /// HighPulse; any other value falls back to OpenContact.
        /// </summary>
        private ActiveState GetInputActiveState(ushort regValue)
        {
            ActiveState returnValue = ActiveState.OpenContact;
            switch (regValue)
            {
                case 0:
                    returnValue = ActiveState.OpenContact;
                    break;

                case 1:
                    returnValue = ActiveState.CloseContact;
                    break;

                case 2:
                    returnValue = ActiveState.LowPulse;
                    break;

                case 3:
                    returnValue = ActiveState.HighPulse;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Encodes both inputs into the same seven-word layout that ReadServiceForced decodes, and
        /// writes them in one call at m_Address. A value that is not a CSectionContentInputsA17 is
        /// rejected with BAD_PARAMS before any Modbus traffic.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult writeResult = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg srv = service as ServiceModBusCfg;
            CSectionContentInputsA17 c_value = value as CSectionContentInputsA17;
            if (c_value != null)
            {
                // The words of an input whose entry is null stay 0, as does word 6 when the first
                // entry is null.
                ushort[] o_val = new ushort[7];
                CfgInputA17IN input = c_value.Inputs[0];
                if (input != null)
                {
                    o_val[0] = SetInputType(input.InputType);
                    o_val[2] = SetInputLabel(input.InputLabel);
                    o_val[4] = SetInputActiveState(input.InputActiveState);
                    // Stores the alarm time in tenths; the cast truncates, so 2.56 becomes 25 and
                    // reads back as 2.5.
                    o_val[6] = (ushort)(input.AlarmSpecifiedTime * 10.0);
                }

                // The second input has no alarm-time word, so its AlarmSpecifiedTime is not
                // written.
                input = c_value.Inputs[1];
                if(input != null)
                {
                  o_val[1] = SetInputType(input.InputType);
                  o_val[3] = SetInputLabel(input.InputLabel);
                  o_val[5] = SetInputActiveState(input.InputActiveState);
                }
                // The base write goes to m_Address with exactly seven words; m_Length plays no
                // part here.
                writeResult = proto.Write(s_dev_name, srv, m_Address, o_val);

            }
            else
                writeResult = new CmdResult(s_dev_name, service.ServiceName, (int)DriverEnumError.BAD_PARAMS);
            return writeResult;
        }

        /// <summary>
        /// Sends each listed member's own numeric value, with NotUsed's value as the fallback for
        /// anything unlisted.
        /// </summary>
        private ushort SetInputType(InputCfg enumValue)
        {
            ushort returnValue = (ushort)InputCfg.NotUsed;

            switch (enumValue)
            {
                case InputCfg.NotUsed:
                    returnValue = (ushort)InputCfg.NotUsed;
                    break;

                case InputCfg.ConfigAlert:
                    returnValue = (ushort)InputCfg.ConfigAlert;
                    break;

                case InputCfg.SyncherGeneration:
                    returnValue = (ushort)InputCfg.SyncherGeneration;
                    break;

                case InputCfg.TimeOfUse:
                    returnValue = (ushort)InputCfg.TimeOfUse;
                    break;

            }
            return returnValue;
        }
        /// <summary>
        /// Inverse of GetInputLabel: VOID is 1 and Alarm_n is n + 1, e.g. Alarm_6 gives 7. Any
        /// unlisted value writes 1.
        /// </summary>
        private ushort SetInputLabel(InputLabel enumValue)
        {
            ushort returnValue = 1;
            switch (enumValue)
            {
                case InputLabel.VOID:
                    returnValue = 1;
                    break;

                case InputLabel.Alarm_1:
                    returnValue = 2;
                    break;

                case InputLabel.Alarm_2:
                    returnValue = 3;
                    break;

                case InputLabel.Alarm_3:
                    returnValue = 4;
                    break;

                case InputLabel.Alarm_4:
                    returnValue = 5;
                    break;

                case InputLabel.Alarm_5:
                    returnValue = 6;
                    break;

                case InputLabel.Alarm_6:
                    returnValue = 7;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Sends the numeric value of each of the four active states, and OpenContact's value for
        /// anything else.
        /// </summary>
        private ushort SetInputActiveState(ActiveState enumValue)
        {
            ushort returnValue = (ushort)ActiveState.OpenContact;
            switch (enumValue)
            {
                case ActiveState.OpenContact:
                    returnValue = (ushort)ActiveState.OpenContact;
                    break;

                case ActiveState.CloseContact:
                    returnValue = (ushort)ActiveState.CloseContact;
                    break;

                case ActiveState.LowPulse:
                    returnValue = (ushort)ActiveState.LowPulse;
                    break;

                case ActiveState.HighPulse:
                    returnValue = (ushort)ActiveState.HighPulse;
                    break;
            }
            return returnValue;
        }
        #endregion

    }
}
