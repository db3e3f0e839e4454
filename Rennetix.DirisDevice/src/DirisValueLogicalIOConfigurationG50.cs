/*
 * Provides the G50 variant of the logical input/output configuration on top of the B30 one. It
 * keeps the B30 base behaviour but replaces two things: the list of modes offered for each input,
 * and the way an input number is split into an option module and a position on that module. The
 * constructor creates a ModBus value list and an IO section content, and the UpdateServiceValue
 * override does nothing.
 */
using log4net;
using Rennetix.Modules;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Cattegorie G50
    /// </summary>
    public class DirisValueLogicalIOConfigurationG50 : DirisValueLogicalIOConfigurationB30
    {
        /// <summary>
        /// Prefix joined to an enum member name to form the string id of each offered mode, for
        /// example "LogicalIOMode_Flux".
        /// </summary>
        private string ModeStr = "LogicalIOMode_";

        public DirisValueLogicalIOConfigurationG50(XElement xml_node_param)
            : base(xml_node_param)
        {
            // create proto value
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentIOB30();
        }
        protected override void UpdateServiceValue( object cacheParam = null )
        {

        }
        /// <summary>
        /// Get logical input mode according a input number
        /// </summary>
        /// <param name="inputNumber"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        protected override IList<EnumValue> GetInputModeAccordingToInputNumber(int inputNumber, LogicalIOMode mode )
        {
            // Input 0 offers Disabled, Flux and IndicationInput, while every other input offers
            // only Disabled and Flux.
            CfgLogicalInput result = new CfgLogicalInput();
            result.AvailableLogicalIOMode = new List<EnumValue>();
            if (inputNumber == 0)
            {
                result.AvailableLogicalIOMode = new List<EnumValue>();
                result.AvailableLogicalIOMode.Add( new EnumValue() { Value = (int)LogicalIOMode.Disabled, EnumStringId = ModeStr + LogicalIOMode.Disabled.ToString() } );
                result.AvailableLogicalIOMode.Add( new EnumValue() { Value = (int)LogicalIOMode.Flux, EnumStringId = ModeStr + LogicalIOMode.Flux.ToString() } );
                result.AvailableLogicalIOMode.Add( new EnumValue() { Value = (int)LogicalIOMode.IndicationInput, EnumStringId = ModeStr + LogicalIOMode.IndicationInput.ToString() } );
            }
            else
            {
                result.AvailableLogicalIOMode = new List<EnumValue>();
                result.AvailableLogicalIOMode.Add( new EnumValue() { Value = (int)LogicalIOMode.Disabled, EnumStringId = ModeStr + LogicalIOMode.Disabled.ToString() } );
                result.AvailableLogicalIOMode.Add( new EnumValue() { Value = (int)LogicalIOMode.Flux, EnumStringId = ModeStr + LogicalIOMode.Flux.ToString() } );
            }

            // test current mode
            switch (mode)
            {
                // The three synchronization-time modes are never offered as choices. When the
                // input is already set to one of them, that mode is appended so the current
                // setting still appears in the returned list.
                case LogicalIOMode.T1SynchronizationTime:
                case LogicalIOMode.T2SynchronizationTime:
                case LogicalIOMode.PeriodEndSynchronizationTime:
                    result.AvailableLogicalIOMode.Add( new EnumValue() { Value = (int)mode, EnumStringId = ModeStr + mode.ToString() } );
                    break;
            }

            // return result
            return result.AvailableLogicalIOMode;
        }
        /// <summary>
        /// Get Option Module From Input Number
        /// </summary>
        /// <param name="inputNumber"></param>
        /// <returns></returns>
        protected override int GetOptionModuleFromInputNumber(int inputNumber)
        {
            // Inputs are paired on option modules. Input 1 uses module 0, and other inputs use
            // inputNumber / 2 with integer division, so inputs 2 and 3 go to module 1 and inputs 4
            // and 5 go to module 2; input 0 also gives module 0.
            int num = 0;
            if (inputNumber == 1)
            {
                // input 1 will read the option 1
                num = 0;
            }
            else
            {
                //first possible input having the indice 2, then return 1
                //input 3 , return 1 too
                //input 4 , return 2
                num = inputNumber / 2;
            }
            return num;
        }
        /// <summary>
        /// Get Input Index Number
        /// </summary>
        /// <param name="inputNumber"></param>
        /// <returns></returns>
        protected override int GetInputIndexNumber(int inputNumber)
        {
            // Position of the input on its module, matching GetOptionModuleFromInputNumber. Input
            // 1 and every even input are position 1, and odd inputs above 1 are position 2, so
            // input 3 is module 1 position 2 and input 4 is module 2 position 1.
            int num = 0;
            if (inputNumber == 1)
                num = 1;
            else if ((inputNumber % 2) == 0)
                num = 1;
            else
                num = 2;
            return num;
        }
    }
}
