/*
 * Reads and writes the six display settings of the screen interface as one Modbus register block:
 * 0 language, 1 backlight intensity, 2 backlight timeout, 3 contrast, 4 sensitivity and 5 screen
 * saver timeout. The private Get methods decode register codes into enums on read, and the Set
 * methods encode them back on write using the same numbering. Unknown codes or enum values fall
 * back to English or Low, so a read followed by a write can turn an unrecognised register value
 * into 0. A write runs unlock, block write and save in that order, and the written content then
 * becomes the cached service value.
 */
using log4net;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// New class specially designed for SmartConfig HMI, which touched on
    /// behavior of ScreenInterface service.
    /// </summary>
    public class DirisValueScreenInterfaceConfigurationNewA40 : DirisValueDirisMeterG50Configuration
    {
        /// <summary>
        /// After the base constructor, the service value becomes a CSectionContentHMINewA40, which
        /// ReadServiceForced casts to and fills in place.
        /// </summary>
        public DirisValueScreenInterfaceConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentHMINewA40();
        }

        /// <summary>
        /// Within this class the section content changes only through ReadServiceForced and
        /// WriteServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // nothing to do here...
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort[] regs;

            var objprotoval = (Protocol as ProtocolModBus.ProtocolModBus);
            var srandom = (m_serviceValue as CSectionContentHMINewA40);

            // The reply must hold at least six registers. A null reply gives code -4 and keeps the
            // previous values.
            regs = objprotoval.ReadOperation(m_Address, m_Length);
            if (regs != null)
            {
                srandom.Language = GetDisplayLanguage(regs[0]);
                // Intensity and both timeouts are copied as raw register numbers with no scaling.
                srandom.BackLightIntensity = regs[1];
                srandom.BackLightTimeOut = regs[2];
                srandom.Contrast = GetContrast(regs[3]);
                srandom.Sensitivity = GetSensitivity(regs[4]);
                srandom.ScreenSaverTimeOut = regs[5];
                result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                result = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));

            return result;
        }

        /// <summary>
        /// Get display language enum value
        /// </summary>
        private DisplayLanguage GetDisplayLanguage(ushort value)
        {
            // Codes 0 to 8 each map to one language; any other code, for example 9, reads as
            // English.
            switch (value)
            {
                case 0:
                    return DisplayLanguage.English;
                case 1:
                    return DisplayLanguage.French;
                case 2:
                    return DisplayLanguage.Spanish;
                case 3:
                    return DisplayLanguage.German;
                case 4:
                    return DisplayLanguage.Italian;
                case 5:
                    return DisplayLanguage.Chinese;
                case 6:
                    return DisplayLanguage.Turkish;
                case 7:
                    return DisplayLanguage.Russian;
                case 8:
                    return DisplayLanguage.Czech;
                default:
                    return DisplayLanguage.English;
            }
        }

        /// <summary>
        /// Get contrast enum value
        /// </summary>
        private Contrast GetContrast(ushort value)
        {
            // Codes 0 to 2 map to Low, Medium and High. Any other code reads as Low, the same
            // fallback GetSensitivity uses.
            switch (value)
            {
                case 0:
                    return Contrast.Low;
                case 1:
                    return Contrast.Medium;
                case 2:
                    return Contrast.High;
                default:
                    return Contrast.Low;
            }
        }

        /// <summary>
        /// Get sensitivity value
        /// </summary>
        private Sensitivity GetSensitivity(ushort value)
        {
            switch (value)
            {
                case 0:
                    return Sensitivity.Low;
                case 1:
                    return Sensitivity.Medium;
                case 2:
                    return Sensitivity.High;
                default:
                    return Sensitivity.Low;
            }
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regs;
            var objprotoval = (protocol as ProtocolModBus.ProtocolModBus);
            var sModBuscfg = (service as ProtocolModBus.ServiceModBusCfg);

            var section_content = (value as CSectionContentHMINewA40);
            // Content of another type, or null, gets -2 at once without unlocking the registers.
            if (section_content != null)
            {
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // Sized by the configured length, so indexes past 5 are sent as 0; m_Length
                    // must be at least 6.
                    regs = new ushort[m_Length];
                    regs[0] = SetDisplayLanguage(section_content.Language);
                    // These casts keep only the low 16 bits, so a value above 65535 is written
                    // modulo 65536.
                    regs[1] = (ushort)section_content.BackLightIntensity;
                    regs[2] = (ushort)section_content.BackLightTimeOut;
                    regs[3] = SetContrast(section_content.Contrast);
                    regs[4] = SetSensitivity(section_content.Sensitivity);
                    regs[5] = (ushort)section_content.ScreenSaverTimeOut;
                    result = objprotoval.Write(s_dev_name, sModBuscfg, m_Address, regs);
                    if (result != null && result.Success)
                    {
                        // A failed save is reported as -2.
                        result = SaveRegister(s_dev_name, sModBuscfg, value, protocol);
                        // The cached content is replaced by the written object once the register
                        // write has succeeded, whatever SaveRegister then returns.
                        this.m_serviceValue = section_content;
                        // On a successful save, the save result is replaced by an OK result
                        // carrying ServiceValue, the same form ReadServiceForced returns.
                        if (result != null && result.Success)
                            result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        else
                            result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                    }
                    else
                    {
                        result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                    }
                }
                else
                {
                    result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                }
            }
            else
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                return result;
            }

            return result;
        }

        /// <summary>
        /// Inverse of GetDisplayLanguage, from English as 0 through Czech as 8. Any enum value
        /// outside these nine is written as 0.
        /// </summary>
        private ushort SetDisplayLanguage(DisplayLanguage displayLanguage)
        {
            switch (displayLanguage)
            {
                case DisplayLanguage.English:
                    return 0;
                case DisplayLanguage.French:
                    return 1;
                case DisplayLanguage.Spanish:
                    return 2;
                case DisplayLanguage.German:
                    return 3;
                case DisplayLanguage.Italian:
                    return 4;
                case DisplayLanguage.Chinese:
                    return 5;
                case DisplayLanguage.Turkish:
                    return 6;
                case DisplayLanguage.Russian:
                    return 7;
                case DisplayLanguage.Czech:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of GetContrast; any unlisted value is written as 0, the code for Low.
        /// </summary>
        private ushort SetContrast(Contrast contrast)
        {
            switch (contrast)
            {
                case Contrast.Low:
                    return 0;
                case Contrast.Medium:
                    return 1;
                case Contrast.High:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of GetSensitivity, with the same fallback to 0.
        /// </summary>
        private ushort SetSensitivity(Sensitivity sensitivity)
        {
            switch (sensitivity)
            {
                case Sensitivity.Low:
                    return 0;
                case Sensitivity.Medium:
                    return 1;
                case Sensitivity.High:
                    return 2;
                default:
                    return 0;
            }
        }
    }
}
