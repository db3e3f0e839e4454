/*
 * Maps the output configuration of an ATyS device between three ModBus registers and a
 * CSectionContentOutputsATyS section. ReadServiceForced reads the register block and rebuilds the
 * section's Outputs list with one CfgOutput per register. It decodes each code with
 * GetOutputFunction and attaches the selectable functions from GetOutputFunctionList.
 * WriteServiceForced encodes the first three outputs with GetOutputFunctionValue, writes them at
 * m_Address after an optional unlock, and then calls SaveRegister. GetOutputFunction and
 * GetOutputFunctionValue are inverse tables over codes 0 to 18, so they must be changed together.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueOutputsConfigurationATySpM : DirisValueOutputsConfigurationATySp
    {
        /// <summary>
        /// Prefix joined with an enum member name to form the string id of each offered output
        /// function, for example SwitchOutputFunction_ALM1.
        /// </summary>
        private string SwitchOutputFunctionstr = "SwitchOutputFunction_"; 
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueOutputsConfigurationATySpM(XElement xml_node_param) : base(xml_node_param)
        {
            // Replaces the base class's protocol value list and service section with a ModBus list
            // and an ATyS outputs section. The read and write methods cast m_serviceValue back to
            // that section type.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentOutputsATyS();
        }     

        /// <summary>
        /// Update ModBus values with service values
        /// </summary>
        /// <param name="cacheParam"></param>
        /// <returns></returns>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Read service
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
             ICmdResult result;

            // The device protocol must be ModBus. The as-cast yields null for any other protocol,
            // and both the read and the error message below use it.
            var modBus = Protocol as ProtocolModBus.ProtocolModBus;

            var cSect = m_serviceValue as CSectionContentOutputsATyS;

            // Reads m_Length registers, of which only the first three are used, so the block must
            // hold at least three.
            ushort[] regVal = modBus.ReadOperation(m_Address, m_Length,null);

            if (regVal != null)
            {
                // The section's outputs are replaced on each successful read, so cSect.Outputs
                // holds the three entries from the latest read.
                cSect.Outputs.Clear();
                // Register i describes output i+1, so indices 0, 1 and 2 become IndexNumber 1, 2
                // and 3.
                for(int i = 0;i<3; i++)
                {
                    var temp = new CfgOutput();
                    // The external flag, availability and state are not read from the device. Each
                    // read sets them to false, false and 0.
                    temp.IsExternal = false;
                    temp.IsAvailable = false;
                    temp.OutputFunction = GetOutputFunction(regVal[i]);
                    temp.OutputState = 0;
                    temp.IndexNumber = i+1;
                    // Each output gets its own newly built list, so a change to one output's
                    // options does not change another's.
                    temp.AvailableOutputFunctions = GetOutputFunctionList();
                    cSect.Outputs.Add(temp);
                }

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // A failed read keeps the earlier Outputs and reports -4, with the slave address
                // in the message.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data for slave {0}", modBus.SlaveAddress));
            }

            return result;
        }


        /// <summary>
        /// Builds the list of output functions offered for selection. Each entry pairs a number
        /// with a string id made from SwitchOutputFunctionstr and the enum name. The list is
        /// created on a temporary CfgOutput and returned by itself, in the order added here.
        /// </summary>
        private IList<EnumValue> GetOutputFunctionList()
        {
            var temp = new CfgOutput();

            temp.AvailableOutputFunctions = new List<EnumValue>();

            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 4, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.ALM3.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 5, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.ALM4.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 6, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.ALM5.ToString() });
           
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 30, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.SetPointSetup.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 31, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.SetPoint2Setup.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 32, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.SetPoint3Setup.ToString() });


            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 28, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.History.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 34, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.SetPoint5Setup.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 10, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.PulseSet.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 7, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.Reactive_Q1.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 8, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.Reactive_Q2.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 38, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.RemoteControl.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 0, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.AlwaysInactive.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 11, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.RouterChannel.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 35, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.TnetGroup.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 1, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.AlwaysActive.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 2, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.ALM1.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 3, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.ALM2.ToString() });
            temp.AvailableOutputFunctions.Add(new EnumValue { Value = 33, EnumStringId = SwitchOutputFunctionstr + SwitchOutputFunction.SetPoint4Setup.ToString() });

            return temp.AvailableOutputFunctions;
        }

        /// <summary>
        /// Decodes a register code from 0 to 18 into an output function. Any other code reads as
        /// AlwaysInactive, which GetOutputFunctionValue writes back as 0.
        /// </summary>
        private SwitchOutputFunction GetOutputFunction(ushort regVal)
        {
            switch (regVal)
            {

                case 0:
                    return SwitchOutputFunction.AlwaysInactive;
                case 1:
                    return SwitchOutputFunction.AlwaysActive;
                case 2:
                    return SwitchOutputFunction.ALM1;
                case 3:
                    return SwitchOutputFunction.ALM2;
                case 4:
                    return SwitchOutputFunction.ALM3;
                case 5:
                    return SwitchOutputFunction.ALM4;
                case 6:
                    return SwitchOutputFunction.ALM5;
                case 7:
                    return SwitchOutputFunction.Reactive_Q1;
                case 8:
                    return SwitchOutputFunction.Reactive_Q2;
                case 9:
                    return SwitchOutputFunction.RemoteControl;
                case 10:
                    return SwitchOutputFunction.PulseSet;
                case 11:
                    return SwitchOutputFunction.RouterChannel;
                case 12:
                    return SwitchOutputFunction.SetPointSetup;
                case 13:
                    return SwitchOutputFunction.SetPoint2Setup;
                case 14:
                    return SwitchOutputFunction.SetPoint3Setup;
                case 15:
                    return SwitchOutputFunction.SetPoint4Setup;
                case 16:
                    return SwitchOutputFunction.SetPoint5Setup;
                case 17:
                    return SwitchOutputFunction.TnetGroup;
                case 18:
                    return SwitchOutputFunction.History;
                default:
                    return SwitchOutputFunction.AlwaysInactive;
            }
        }

        /// <summary>
        /// Write service
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            // Exactly three registers are sent, one per output.
            ushort[] regVal = new ushort[3];

            var i = protocol as ProtocolModBus.ProtocolModBus;
            var modBusService = service as ServiceModBusCfg;
            // A value of any other section type yields null and leads to the -2 result, without
            // any access to the device.
            CSectionContentOutputsATyS csect = value as CSectionContentOutputsATyS;

            

            if (csect != null)
            {
                // When unlocking is required, the unlock result becomes res and decides whether
                // the write goes ahead.
                if (m_IsUnlockRequired == 1)
                {
                    res = UnlockRegister(s_dev_name, modBusService, csect, protocol);
                }

                // The write runs only when no unlock is needed or the unlock succeeded. If
                // m_IsUnlockRequired is neither 0 nor 1, res stays null and the method ends with
                // -2.
                if ((m_IsUnlockRequired == 0) || (res != null && res.Success))
                {
                    for (int j = 0; j < 3; j++)
                    {
                
                        // Outputs must hold at least three entries in index order, and entry j
                        // fills array slot j. Only the output function is sent; the other
                        // CfgOutput fields are not written.
                        regVal[j] = this.GetOutputFunctionValue(csect.Outputs[j].OutputFunction);

                    }
                    res = i.Write(s_dev_name, modBusService, m_Address, regVal);
                }

                // SaveRegister runs only after a successful device write. A failed unlock or write
                // is reported as -2.
                if (res != null && res.Success)
                {
                    res = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, -2);
                }

            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return res;
        }

        /// <summary>
        /// to get the equivalent ouput function value
        /// </summary>
        /// <param name="outputFunction"></param>
        /// <returns></returns>
        private ushort GetOutputFunctionValue(SwitchOutputFunction outputFunction)
        {
            // Inverse of GetOutputFunction, from AlwaysInactive as 0 up to History as 18. An
            // unlisted enum value falls out of the switch and is written as 0.
            switch (outputFunction)
            {

                case SwitchOutputFunction.AlwaysInactive:
                    return 0;
                case SwitchOutputFunction.AlwaysActive:
                    return 1;
                case SwitchOutputFunction.ALM1:
                    return 2;
                case SwitchOutputFunction.ALM2:
                    return 3;
                case SwitchOutputFunction.ALM3:
                    return 4;
                case SwitchOutputFunction.ALM4:
                    return 5;
                case SwitchOutputFunction.ALM5:
                    return 6;
                case SwitchOutputFunction.Reactive_Q1:
                    return 7;
                case SwitchOutputFunction.Reactive_Q2:
                    return 8;
                case SwitchOutputFunction.RemoteControl:
                    return 9;
                case SwitchOutputFunction.PulseSet:
                    return 10;
                case SwitchOutputFunction.RouterChannel:
                    return 11;
                case SwitchOutputFunction.SetPointSetup:
                    return 12;
                case SwitchOutputFunction.SetPoint2Setup:
                    return 13;
                case SwitchOutputFunction.SetPoint3Setup:
                    return 14;
                case SwitchOutputFunction.SetPoint4Setup:
                    return 15;
                case SwitchOutputFunction.SetPoint5Setup:
                    return 16;
                case SwitchOutputFunction.TnetGroup:
                    return 17;
                case SwitchOutputFunction.History:
                    return 18;
                
            }

            return 0;

        }
    }
}
