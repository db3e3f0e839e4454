/*
 * Reads and writes an ECI module's advanced input settings as a block of six Modbus registers. The
 * address and length come from the XML attributes parsed by the base class. Reading unpacks the
 * registers into CSectionContentInputAdvancedECI, and writing packs the same layout back. A write
 * goes unlock, block write, then save, and each step runs only if the previous one succeeded.
 * UpdateServiceValue is empty, so the service value changes only through ReadServiceForced.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Advanced input configuration of an ECI module
    /// </summary>
    public class DirisValueECIAdvInputConfiguration : DirisValueECIConfiguration
    {
        #region CONSTRUCTION
        /// <summary>
        /// Construct object with given XML Node (collection)
        /// </summary>
        public DirisValueECIAdvInputConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Instanciate empty value and service
            m_protoValue = new ModBusValueList();

            // Instanciate service part
            m_serviceValue = new CSectionContentInputAdvancedECI();
        }
        #endregion // CONSTRUCTION

        #region PUBLIC METHODS
        /// <summary>
        /// Nothing to update
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Read the advanced input configuration
        /// Read forced even if the protocol is not connected
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdRes;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentInputAdvancedECI tmpService = m_serviceValue as CSectionContentInputAdvancedECI;
            // The code below indexes entries 0 to 5, so m_Length must cover at least six
            // registers.
            ushort[] tmp_proto = protocolModBus.ReadOperation(m_Address, m_Length);

            if (tmp_proto != null)
            {
                tmpService.LoadCurveBaseIntegrationTime = tmp_proto[0];
                // Register 1 holds hours in its high byte and minutes in its low byte. The high
                // byte of register 2 holds seconds, and its low byte is ignored. Example: 0x0A1E
                // and 0x2D00 give 10:30:45.
                byte minutes = (byte)(tmp_proto[1]);
                byte hours = (byte)(tmp_proto[1] >> 8);
                byte seconds = (byte)(tmp_proto[2] >> 8);
                // DateTime is used only to build a TimeOfDay. Hours above 23, or minutes or
                // seconds above 59, make the constructor throw ArgumentOutOfRangeException.
                tmpService.DailyMeterStartTime = new DateTime(1, 1, 1, hours, minutes, seconds).TimeOfDay;
                tmpService.InputExternalSynchroType = (AdvInputExternalSynchroType)tmp_proto[3];
                tmpService.ExternalSynchroPeriod = tmp_proto[4];
                tmpService.AdvInputCurrencyUnit = (AdvInputCurrencyUnit)tmp_proto[5];
                cmdRes = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // On a null read the service value keeps its previous contents.
                cmdRes = new CmdResult(s_dev_name, Cfg.ServiceName, (int)AekResults.R_ERROR_MISC, string.Format("Unable to read the data"));
            }

            return cmdRes;
        }

        /// <summary>
        /// Writes the advanced input configuration, then saves it
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdRes = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBusService = service as ServiceModBusCfg;
            // A value of any other type leaves tmpService null, and the method returns a parameter
            // error without touching any register.
            CSectionContentInputAdvancedECI tmpService = value as CSectionContentInputAdvancedECI;

            if (tmpService != null)
            {
                // If the unlock fails, its result is returned and nothing is written or saved.
                cmdRes = UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdRes != null && cmdRes.Success)
                {
                    ushort[] tmpServices = new ushort[6];

                    tmpServices[0] = (ushort)tmpService.LoadCurveBaseIntegrationTime;

                    // The four bytes form two registers in the same layout the read side decodes.
                    // Example: 10:30:45 gives 0x0A1E and 0x2D00, the trailing zero filling the low
                    // byte of the second register.
                    byte[] arr_bytes = new byte[4] {
                        (byte)tmpService.DailyMeterStartTime.Hours,
                        (byte)tmpService.DailyMeterStartTime.Minutes,
                        (byte)tmpService.DailyMeterStartTime.Seconds,
                      (byte) 0,
                    };

                    // With four bytes, the first branch runs on both passes; the else-if only
                    // matters for an odd byte count.
                    for (int i = 0; i < 2; i++)
                    {
                        ushort tmp_value = 0;

                        if (arr_bytes.Length > i * 2 + 1)
                            tmp_value = (ushort)((arr_bytes[i * 2] << 8) | (arr_bytes[i * 2 + 1]));
                        else if (arr_bytes.Length > i * 2)
                            tmp_value = (ushort)((arr_bytes[i * 2] << 8));
                        tmpServices[i + 1] = tmp_value;
                    }

                    tmpServices[3] = (ushort)tmpService.InputExternalSynchroType;
                    tmpServices[4] = (ushort)tmpService.ExternalSynchroPeriod;
                    tmpServices[5] = (ushort)tmpService.AdvInputCurrencyUnit;

                    // Mettre la valeur dans le protocole
                    cmdRes = protocolModBus.Write(s_dev_name, modBusService, this.m_Address, tmpServices);

                    // The save runs only after the block write succeeded; otherwise the write's
                    // result is returned.
                    if (cmdRes != null && cmdRes.Success)
                    {
                        cmdRes = SaveRegister(s_dev_name, modBusService, value, protocol);
                    }
                }
            }
            else
            {
                // Reached when the value is not a CSectionContentInputAdvancedECI.
                cmdRes = new CmdResult(s_dev_name, service.ServiceName, (int)AekResults.R_ERROR_PARAMETERSNB, string.Format("Service {0} not supported by type {1}.", service.ServiceName, this.GetType().Name));
            }
            return cmdRes;
        }
        #endregion PUBLIC METHODS
    }
}
