namespace Rennetix.DirisDevice
{
    using log4net;
    using Rennetix.Device;
    using Rennetix.Driver;
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System;

    /// <summary>
    /// Model a AG device value defined in ModBus protocol
    /// </summary>
    public class DirisValueAG : DeviceValueWithParam
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Construct a DirisValueAG.
        /// </summary>
        public DirisValueAG()
        {
            m_protoValue = new ModBusValueAG();
            SetServiceValue(new CValueAG(), null);
        }

        #endregion

        #region REDEFINED METHODS:

        /// <summary>
        /// Read Service Value from the device by forcing reading
        /// Network value will be refreshed, and data will be returned by param
        /// The returned value can be used by calling method for data decryption
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="readParams">parameter passed to inner codes</param>
        /// <returns>Return ICmdResult</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult result;

            ProtocolModBus pModbus = this.Protocol as ProtocolModBus;
            ServiceModBusFrameCfgAG cfg = Cfg as ServiceModBusFrameCfgAG;

            // A null result means the protocol gave no answer at all. This is reported separately
            // from a failed read.
            result = pModbus.ReadServiceForced(s_dev_name, cfg, null, readParams);

            if (result == null)
            {
                result = new CmdResult(s_dev_name, Cfg.FinalServiceName, ErrorCode.PROTOCOL_READ_VALUE_ERROR, string.Format("Unable to read the data for slave {0}", pModbus.SlaveAddress.ToString()));
            }
            else if (result != null && result.Success)
            {
                CValue val = GetServiceValue(readParams);
                // A successful read that decodes to a null or empty value is reported as empty or
                // reserved data, not as success.
                if (string.IsNullOrEmpty(val != null ? val.Value : null))
                {
                    result = new CmdResult(s_dev_name, Cfg.FinalServiceName, ErrorCode.PROTOCOL_READ_VALUE_EMPTY, "The data read is Null or Reserved");
                }
                else
                {
                    result = new CmdResultOK(s_dev_name, Cfg.FinalServiceName, val);
                }
            }
            else
            {
                // The protocol's error code and error text are carried over under this service's
                // name.
                result = new CmdResult(s_dev_name, Cfg.FinalServiceName, result.ErrorCode, result.ErrorInfo);
            }

            return result;
        }

        /// <summary>
        /// Write Service Value from the device by forcing writing:
        /// Network value will be returned from the device after writing,
        /// this value should parsed to verify whether value writing is successful
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="service">The value to be write</param>
        /// <param name="value">The value to be write</param>
        /// <param name="protocol">The value to be write</param>
        /// <returns>Return ICmdResult</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            return base.WriteServiceForced(s_dev_name, service, value, protocol);
        }

        /// <summary>
        /// Write Service Value from the device by forcing writing:
        /// Network value will be returned from the device after writing,
        /// this value should parsed to verify whether value writing is successful
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="service">The value to be write</param>
        /// <param name="value">The value to be write</param>
        /// <param name="protocol">The value to be write</param>
        /// <param name="param">parameters</param>
        /// <returns>Return ICmdResult</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol, Object param)
        {
            return base.WriteServiceForced(s_dev_name, service, value, protocol, param);
        }

        /// <summary>
        /// Send messages to update Service Value, different protocols have different ways of updating value
        /// </summary>
        /// <param name="cacheParam">Service Cache Parameter.</param>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Get Service Configuration
            ServiceModBusCfg serviceCfg = Cfg as ServiceModBusCfg;
            ModBusValueAG proValue = m_protoValue as ModBusValueAG;

            string serviceName = serviceCfg.FinalServiceName;
            // The register holder must be initialised with the unit, scale, type and encoding
            // before its Value is read on the next line.
            proValue.Initialize(serviceCfg.Unit, serviceCfg.Scale, serviceCfg.Type, serviceCfg.Encoding);

            (this.GetOrCreateServiceValue(cacheParam, typeof(CValueAG)) as CValueAG).Initialize(proValue.Value, proValue.DefaultUnit, serviceCfg.Type, serviceName);
        }

        #endregion

        #region ATTRIBUTES
        /// <summary>
        /// logger
        /// </summary>
        private static ILog _log = LogManager.GetLogger(typeof(DirisValueAG));
        #endregion
    }
}
