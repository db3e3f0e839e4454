/*
 * Reads and writes the I30's measurement settings over Modbus. ReadServiceForced fills the shared
 * CSectionContentMeasurementB30 from the first three words at m_Address and adds a fixed list of
 * two synchronization sources. WriteServiceForced changes only the third of those words, the
 * lowest phase-to-neutral voltage level, between an unlock and a save of the registers.
 */
namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System.Collections.Generic;
    using System.Xml.Linq;
    
    public class DirisValueMeasurementConfigurationI30 : DirisValueDirisMeterI35Configuration
    {
        /// <summary>
        /// Prefix of the string IDs of the synchronization choices, giving for example
        /// B30SynchroSource_Internal.
        /// </summary>
        protected const string B30SynchroSourceStr = "B30SynchroSource_";
        
        public DirisValueMeasurementConfigurationI30(XElement xml_node_param) : 
                base(xml_node_param)
        {
            // Replaces the base's value objects, so reads and writes work on a
            // CSectionContentMeasurementB30.
            this.m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementB30();
        }
        
        /// <summary>
        /// Empty override, so calls to it leave m_serviceValue unchanged; the value is filled only
        /// by ReadServiceForced.
        /// </summary>
        override protected void UpdateServiceValue(object cacheParam = null)
        {
        }
        
        override public ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            var mb_prot = (ProtocolModBus)Protocol;
            var value = (CSectionContentMeasurementB30)m_serviceValue;
            // Needs m_Length of at least 3, since words 0 to 2 are decoded; a null read gives
            // error -4 and leaves the value as it was.
            ushort[] data = mb_prot.ReadOperation(m_Address, m_Length);

            if (data != null)
            {
                value.IntegrationPeriodInst = data[0];
                value.CalculationMethodPower = EnumConversion.GetComputeMethodPower(data[1]);
                value.PhaseNeutralVoltageLowestLevel = data[2];
                value.AvailableSynchroSource = GetAvailableSynchronizationTypes();
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }
        
        /// <summary>
        /// Virtual so that a derived device can offer other sources; here only Internal and
        /// InternalWithAutoResync, each with its enum number as Value.
        /// </summary>
        virtual protected IList<EnumValue> GetAvailableSynchronizationTypes()
        {
            List<EnumValue> result = new List<EnumValue>();
            result.Add(new EnumValue { Value = (int)B30SynchroSource.Internal, EnumStringId = B30SynchroSourceStr + B30SynchroSource.Internal.ToString() });
            result.Add(new EnumValue { Value = (int)B30SynchroSource.InternalWithAutoResync, EnumStringId = B30SynchroSourceStr + B30SynchroSource.InternalWithAutoResync.ToString() });
            return result;
        }
        
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult cmd_result = null;

            var mb_prot = (ProtocolModBus)protocol;
            var mb_cfg = (ServiceModBusCfg)service;
            CSectionContentMeasurementB30 Data = value as CSectionContentMeasurementB30;
            // A value of any other type gets error -2 and nothing is unlocked or written.
            if (Data != null)
            {
                cmd_result = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmd_result != null && cmd_result.Success)
                {
                    ushort[] data = new ushort[1];
                    data[0] = (ushort)Data.PhaseNeutralVoltageLowestLevel;
                    // Only word 2 is written, at m_Address + 2; the integration period and power
                    // method words are read but not written here, and the save runs only if this
                    // write succeeds.
                    cmd_result = mb_prot.Write(s_dev_name, mb_cfg, (ushort)(m_Address + 2), data);
                    if (cmd_result != null && cmd_result.Success)
                    {
                        cmd_result = SaveRegister(s_dev_name, mb_cfg, value, protocol);
                    }
                }
            }
            else
                cmd_result = new CmdResult(s_dev_name, mb_cfg.ServiceName, -2);

            return cmd_result;
        }
    }
}
