/*
 * Reads and writes five Modbus registers that hold a D50 meter's display settings, converting
 * between raw register codes and the HMI enums. A read takes the registers at m_Address and fills
 * the CSectionContentHMI held in m_serviceValue. A write first unlocks the registers, then writes
 * five values at m_Address, then saves, and it replaces m_serviceValue with the new settings. Each
 * enum has a pair of switch methods, one for each direction; a code outside its range reads as the
 * first member, and an unmatched enum value writes as 0.
 */
using System.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    #region Rennetix.DRV_DirisMeter.DirisValueScreenInterfaceConfiguration

    /// <summary>
    /// Represents the DirisValueScreenInterfaceConfiguration for D50 devices . 
    /// </summary>
    public class DirisValueScreenInterfaceConfigurationD50 : DirisValueDirisMeterG50Configuration
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueScreenInterfaceConfigurationD50"/> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValueScreenInterfaceConfigurationD50(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Both read and write cast m_serviceValue to CSectionContentHMI, so this constructor
            // sets the matching type after the base constructor has run.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new Services.CSectionContentHMI();
        }

        #endregion
        #region Override methods

        /// <summary>
        /// Updates the service value for to proper available values - after we read or write a valid service.
        /// </summary>
        /// param name="cacheParam">The cache Parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the service forced method to read the service from the device through the protocol.
        /// </summary>
        /// <param name="s_dev_name">Name of the device on which this service/command should be performed.</param>
        /// <param name="param">The parameter.</param>
        /// <returns>
        /// Returns a ICmdResult object. 
        /// Will return a CMdResultError, if an error occurs.
        /// Will return a CmdResultOK, Success with service.
        /// </returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            // The as-cast yields null when Protocol is not ProtocolModBus, and the call then
            // throws. The code below indexes up to regs[4], so m_Length must be at least 5.
            ushort[] regs = (this.Protocol as ProtocolModBus.ProtocolModBus).ReadOperation(m_Address, m_Length);

            // A null read produces result code -4, and the stored settings are left untouched.
            if (regs != null)
            {
                CSectionContentHMI  config = m_serviceValue as CSectionContentHMI;
                // Register layout: 0 is language, 1 is backlight intensity, 2 is backlight
                // timeout, 3 is contrast and 4 is sensitivity. Intensity and timeout are copied
                // raw, without conversion.
                config.Language = GetDisplayLanguage(regs[0]);
                config.BackLightIntensity = regs[1];
                config.BackLightTimeOut = regs[2];
                config.Contrast = GetContrast(regs[3]);
                config.Sensitivity = GetSensitivity(regs[4]);
                // The result carries ServiceValue, which now holds the values just decoded.
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                res = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            return res;
        }

        /// <summary>
        /// Maps codes 0 to 8 to languages, for example 3 gives German. Any other code, such as 12,
        /// falls back to English, so it cannot be told apart from a real 0.
        /// </summary>
        private DisplayLanguage GetDisplayLanguage(ushort value)
        {
            DisplayLanguage language = DisplayLanguage.English;
            switch (value)
            {
                case 0:
                    language = DisplayLanguage.English;
                    break;
                case 1:
                    language = DisplayLanguage.French;
                    break;
                case 2:
                    language = DisplayLanguage.Spanish;
                    break;
                case 3:
                    language = DisplayLanguage.German;
                    break;
                case 4:
                    language = DisplayLanguage.Italian;
                    break;
                case 5:
                    language = DisplayLanguage.Polish;
                    break;
                case 6:
                    language = DisplayLanguage.Chinese;
                    break;
                case 7:
                    language = DisplayLanguage.Brazilian;
                    break;
                case 8:
                    language = DisplayLanguage.Turkish;
                    break;
                default:
                    break;
            }
            return language;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to Low, Normal and High. Any other code, such as 7, reads as Low.
        /// </summary>
        private Contrast GetContrast(ushort value)
        {
            Contrast contrast = Contrast.Low;
            switch (value)
            {
                case 0:
                    contrast = Contrast.Low;
                    break;
                case 1:
                    contrast = Contrast.Normal;
                    break;
                case 2:
                    contrast = Contrast.High;
                    break;
                default:
                    break;
            }
            return contrast;
        }

        /// <summary>
        /// Uses the same 0, 1, 2 mapping as contrast, and unknown codes also read as Low.
        /// </summary>
        private Sensitivity GetSensitivity(ushort value)
        {
            Sensitivity sensitivity = Sensitivity.Low;
            switch (value)
            {
                case 0:
                    sensitivity = Sensitivity.Low;
                    break;
                case 1:
                    sensitivity = Sensitivity.Normal;
                    break;
                case 2:
                    sensitivity = Sensitivity.High;
                    break;
                default:
                    break;
            }
            return sensitivity;
        }

        /// <summary>
        /// Writes the serivce forced method to write the service to the device through the protocol.
        /// </summary>
        /// <param name="s_dev_name">Name of the device on which this service/command should be performed.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value is an object which can contain all the config values for this particualr service.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns>
        /// Returns a ICmdResult object. 
        /// Will return a CMdResultError, if an error occurs.
        /// Will return a CmdResultOK, Success with service.
        /// </returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;

            CSectionContentHMI newConfig = value as CSectionContentHMI;
            if (newConfig != null)
            {
                // The registers must be unlocked before the write. If unlocking fails or returns
                // null, no write is attempted.
                res = UnlockRegister(s_dev_name, service, value, protocol);
                if (res != null && res.Success)
                {
                    // The values are packed in the same order that ReadServiceForced decodes them,
                    // so a read after a write returns the same settings.
                    ushort[] arrUshort = new ushort[5];
                    arrUshort[0] = SetDisplayLanguage(newConfig.Language);
                    arrUshort[1] = (ushort)newConfig.BackLightIntensity;
                    arrUshort[2] = (ushort)newConfig.BackLightTimeOut;
                    arrUshort[3] = SetContrast(newConfig.Contrast);
                    arrUshort[4] = SetSensitivity(newConfig.Sensitivity);
                    // All five values are written in one call, starting at m_Address.
                    res = prot.Write(s_dev_name, serv, m_Address, arrUshort);
                    if (res != null && res.Success)
                    {
                        // A failed save is reported as -2.
                        res = SaveRegister(s_dev_name, serv, value, protocol);
                        //update the new service data
                        m_serviceValue = newConfig;
                        // m_serviceValue has already been replaced by this point, so after a
                        // failed save ServiceValue shows the new settings while the result reports
                        // -2.
                        if (res != null && res.Success)
                            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        else
                            res = new CmdResult(s_dev_name, serv.ServiceName, -2);
                    }
                    else
                        res = new CmdResult(s_dev_name, serv.ServiceName, -2);
                }
                else
                    res = new CmdResult(s_dev_name, serv.ServiceName, -2);
            }
            else
                res = new CmdResult(s_dev_name, serv.ServiceName, -2);
            // Every failure path (wrong value type, unlock, write or save) returns -2, so the
            // caller cannot tell which step failed.
            return res;
        }

        /// <summary>
        /// This is the inverse of GetDisplayLanguage. An enum value with no case is written as 0,
        /// the code for English.
        /// </summary>
        private ushort SetDisplayLanguage(DisplayLanguage displayLanguage)
        {
            ushort language = 0;
            switch (displayLanguage)
            {
                case DisplayLanguage.English:
                    language = 0;
                    break;
                case DisplayLanguage.French:
                    language = 1;
                    break;
                case DisplayLanguage.Spanish:
                    language = 2;
                    break;
                case DisplayLanguage.German:
                    language = 3;
                    break;
                case DisplayLanguage.Italian:
                    language = 4;
                    break;
                case DisplayLanguage.Polish:
                    language = 5;
                    break;
                case DisplayLanguage.Chinese:
                    language = 6;
                    break;
                case DisplayLanguage.Brazilian:
                    language = 7;
                    break;
                case DisplayLanguage.Turkish:
                    language = 8;
                    break;
                default:
                    break;
            }
            return language;
        }

        /// <summary>
        /// This is the inverse of GetContrast. An unmatched value is written as 0, the code for
        /// Low.
        /// </summary>
        private ushort SetContrast(Contrast contrast)
        {
            ushort contrastValue = 0;
            switch (contrast)
            {
                case Contrast.Low:
                    contrastValue = 0;
                    break;
                case Contrast.Normal:
                    contrastValue = 1;
                    break;
                case Contrast.High:
                    contrastValue = 2;
                    break;
                default:
                    break;
            }
            return contrastValue;
        }

        /// <summary>
        /// This is the inverse of GetSensitivity. An unmatched value is written as 0, the code for
        /// Low.
        /// </summary>
        private ushort SetSensitivity(Sensitivity sensitivity)
        {
            ushort sensitivityValue = 0;
            switch (sensitivity)
            {
                case Sensitivity.Low:
                    sensitivityValue = 0;
                    break;
                case Sensitivity.Normal:
                    sensitivityValue = 1;
                    break;
                case Sensitivity.High:
                    sensitivityValue = 2;
                    break;
                default:
                    break;
            }
            return sensitivityValue;
        }
        #endregion

    }
    #endregion
}
