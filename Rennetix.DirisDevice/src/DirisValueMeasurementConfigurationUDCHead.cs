/*
 * Reads and writes the measurement configuration of a UDC head over Modbus. A forced read fetches
 * the register block at m_Address, fills the integration periods and synchronization choices, then
 * calls ReadEnergySettings. A forced write unlocks, writes two registers at m_Address and four at
 * m_MeasurementAddress, then saves, stopping at the first failed step. Both work on the section
 * value directly, so UpdateServiceValue does nothing.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary> Measurement configuration value for UDC head
    /// </summary>
    public class DirisValueMeasurementConfigurationUDCHead : DirisValueMeasurementConfigurationB30
    {
        //----------- 
        // Construct
        //-----------
        #region Construct
        public DirisValueMeasurementConfigurationUDCHead(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new Rennetix.Services.CSectionContentMeasurementB30();

        }
        #endregion

        #region DeviceValue
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Needs the block at m_Address to return at least two words: word 0 is the instantaneous
        /// period and word 1 the encoded average period. A null response skips every field and
        /// returns code -4.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;

            ushort[] res;
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            Rennetix.Services.CSectionContentMeasurementB30 section = m_serviceValue as Rennetix.Services.CSectionContentMeasurementB30;

            res = protocol.ReadOperation(m_Address, m_Length);



            if (res != null)
            {
                section.IntegrationPeriodInst = res[0];
                // The raw register value is translated into the enum form that the section stores.
                section.IntegrationPeriodAvg = GetSuitableLoadIntegrationPeriodForValue(res[1]);
                section.AvailableSynchroSource = GetAvailableSynchronizationTypes();

                // Runs only after the main block read succeeded, so a failed read leaves the
                // energy settings as they were.
                ReadEnergySettings();
                result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

            }
            else
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Error ReadHoldingRegisters for slave"));
            }
            return result;
        }

        /// <summary>
        /// Steps run in this order: unlock, write the periods, write the load and LED settings,
        /// save. Each step runs only when the previous one returned a successful result; otherwise
        /// that failed result is returned. A value that is not a measurement section returns code
        /// -2.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service, Rennetix.Services.CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            const int RegCount = 2;
            ushort[] data;
            ProtocolModBus.ProtocolModBus m_protocol = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;
            Rennetix.Services.CSectionContentMeasurementB30 serviceValue = value as Rennetix.Services.CSectionContentMeasurementB30;
            if (serviceValue != null)
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    data = new ushort[RegCount];
                    data[0] = (ushort)serviceValue.IntegrationPeriodInst;
                    // The enum is translated back into its register encoding before it is written.
                    data[1] = GetSuitableLoadValueforEnum(serviceValue.IntegrationPeriodAvg);
                    result = m_protocol.Write(s_dev_name, s_cfg, m_Address, data);

                    if (result != null && result.Success)
                    {
                        // Four consecutive registers from m_MeasurementAddress hold, in this
                        // order, the load period, the synchronization, the load for the LED and
                        // the energy to the LED.
                        data = new ushort[4];
                        data[0] = GetSuitableLoadValueforEnum(serviceValue.IntegrationPeriodLoad);
                        data[1] = (ushort)serviceValue.Synchronization;
                        data[2] = (ushort)serviceValue.LoadForLED;
                        data[3] = (ushort)serviceValue.EnergyToLED;
                        result = m_protocol.Write(s_dev_name, s_cfg, m_MeasurementAddress, data);

                        if (result != null && result.Success)
                        {
                            result = SaveRegister(s_dev_name, s_cfg, value, protocol);
                        }


                    }

                }
            }

            else
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }

        #endregion
        /// <summary>
        /// Limits the synchronization choices to AC mains and UDC output relay. Each Value comes
        /// from the enum member's GetHashCode.
        /// </summary>
        protected override IList<EnumValue> GetAvailableSynchronizationTypes()
        {
            List<EnumValue> enumValueList = new List<EnumValue>();
            enumValueList.Add(new EnumValue() { Value = (int)B30SynchroSource.AC_Mains.GetHashCode(), EnumStringId = B30SynchroSourceStr + B30SynchroSource.AC_Mains.ToString() });
            enumValueList.Add(new EnumValue() { Value = (int)B30SynchroSource.UDC_Output_Relay.GetHashCode(), EnumStringId = B30SynchroSourceStr + B30SynchroSource.UDC_Output_Relay.ToString() });
            return enumValueList;
        }
    }
}
