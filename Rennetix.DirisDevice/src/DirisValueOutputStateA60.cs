/*
 * Output-state variant that keeps the base read, write, availability and save behaviour. It only
 * supplies its 64-register settings read from m_R2Area and its per-output settings mapping.
 */
using System;
using System.Xml.Linq;

using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueOutputStateA60 : DirisValueOutputState
    {
        /// <summary>
        /// Each output setting data length (General Settings)
        /// </summary>
        private const UInt16 OUTPUT_SETTINGS_DATA_LEN = 64;

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueOutputStateA60(System.Xml.Linq.XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        protected override UInt16[] ReadOutputConfiguration()
        {

            ushort[] outputConfiguration;
            // Depends on m_ProtocolModBus having been assigned by the base ReadServiceForced.
            outputConfiguration = m_ProtocolModBus.ReadOperation(m_R2Area, OUTPUT_SETTINGS_DATA_LEN);
            return outputConfiguration; 
        }
        public override void RetrieveSettings(COutputState outputStates, UInt16[] outputConfiguration, int indexOutputAlarm)
        {
            if (outputConfiguration != null)
            {
                // InitialState is true when the register at this output's offset is nonzero.
                outputStates.InitialState = Convert.ToBoolean(outputConfiguration[outputAddressPerOutputSettings[indexOutputAlarm]]);
                // Commandable when the register seven places before the offset is zero, so offsets
                // must be at least 7.
                outputStates.IsCommandable = outputConfiguration[outputAddressPerOutputSettings[indexOutputAlarm] - 7] == 0;
            }
        }
    }
}
