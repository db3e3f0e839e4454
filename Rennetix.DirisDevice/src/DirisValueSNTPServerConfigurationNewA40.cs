/*
 * Maps the SNTP server service onto a Modbus register block and writes it, along with the time
 * zone registers, to the device. AssignDerivedFields decodes a read block, and
 * AssignDerivedFieldsRegs encodes content into a block with the same layout: register 0 is
 * activation, 1 to 25 the server name, 26 and 27 the IPv4 address, 28 the port, and 30 and 31 the
 * gateway cyclic time. WriteServiceForced runs unlock, block write, time zone write and save in
 * that order, stopping at the first failure, and then waits five seconds on every path.
 */
using System;
using System.Xml.Linq;
using log4net;
using Rennetix.Driver;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Threading;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// New class specially designed to represent SNTP Server service.
    /// </summary>
    public class DirisValueSNTPServerConfigurationNewA40 : DirisValueSNTPServerConfigurationG50
    {
        /// <summary>
        /// After the base constructor, the service value becomes a CSectionContentSNTPServerNewA40,
        /// which both field mappers cast to in order to reach the server name.
        /// </summary>
        public DirisValueSNTPServerConfigurationNewA40(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ProtocolModBus.ModBusValueList();
            m_serviceValue = new CSectionContentSNTPServerNewA40();
        }

        /// <summary>
        /// The block needs at least 32 registers; register 29 is not read.
        /// </summary>
        protected override void AssignDerivedFields(ushort[] regs, CSectionContentSNTPServerG50 sectioncontent)
        {
            sectioncontent.Activation = GetEnableOrDisbaleValue(regs[0]);

            // The server name takes 25 registers starting at index 1, so it ends at index 25 and
            // the address starts at 26.
            ushort[] sntpServerNameRegs = new ushort[25];
            Array.Copy(regs, 1, sntpServerNameRegs, 0, 25);
            (sectioncontent as CSectionContentSNTPServerNewA40).SNTPServerName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(sntpServerNameRegs);

            sectioncontent.SNTPServerIPAddress = (regs[26] >> 8) + "." + (byte)regs[26] + "." + (regs[27] >> 8) + "." + (byte)regs[27];

            sectioncontent.SNTPServerPort = regs[28];
            //after 2.3 firmware version, gateway synchronization time is two words. one word is for MSW value, another is for LSW value
            sectioncontent.GatewayCyclicTime = (int)(new TwoWordsModBusValue(regs[30], regs[31]).DoubleValue);
        }

        /// <summary>
        /// Fills the same indexes that AssignDerivedFields reads. writeValuesRegs must already hold
        /// at least 32 entries, and index 29 is left as the caller set it, which is 0 for the fresh
        /// array that WriteServiceForced passes.
        /// </summary>
        protected override void AssignDerivedFieldsRegs(CSectionContentSNTPServerG50 value, ref ushort[] writeValuesRegs)
        {
            ushort[] writeArr = null;

            writeValuesRegs[0] = GetSuitableEnableOrDisbaleValueforEnum(value.Activation);

            // The helper is asked for 25 registers, and Array.Copy needs at least that many back
            // to fill indexes 1 to 25.
            writeArr = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString((value as CSectionContentSNTPServerNewA40).SNTPServerName, 25);
            Array.Copy(writeArr, 0, writeValuesRegs, 1, 25);

            writeArr = DirisValueCommonUtilityFunctions.GetTwoWordsFromIPAddresString(value.SNTPServerIPAddress);
            writeValuesRegs[26] = writeArr[0];
            writeValuesRegs[27] = writeArr[1];
            // The cast keeps only the low 16 bits of the port.
            writeValuesRegs[28] = (ushort)value.SNTPServerPort;

            //after 2.3 firmware version, gateway synchronization time is two words. one word is for MSW value, another is for LSW value
            writeArr = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(value.GatewayCyclicTime);
            writeValuesRegs[30] = writeArr[0];
            writeValuesRegs[31] = writeArr[1];
        }

        /// <summary>
        /// Writes the SNTP Server registers, then the time zone registers whose layout
        /// depends on the JBus version, and saves the configuration.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regs;
            ushort[] regsTimeSynchros;
            var objprotoval = (protocol as ProtocolModBus.ProtocolModBus);
            var sModBuscfg = (service as ProtocolModBus.ServiceModBusCfg);

            var section_content = (value as CSectionContentSNTPServerG50);

            if (section_content == null)
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                // Content of another type is rejected with -2, but only after the same five-second
                // wait as the other paths.
                Thread.Sleep(5000);
                return result;
            }

            result = UnlockRegister(s_dev_name, service, value, protocol);
            if (result != null && result.Success)
            {
                // A zeroed array of the configured length, so any register the mapper does not set
                // is written as 0.
                regs = new ushort[m_Length];
                AssignDerivedFieldsRegs(section_content, ref regs);

                result = objprotoval.Write(s_dev_name, sModBuscfg, m_Address, regs);
                if (result != null && result.Success)
                {
                    // Devices that pass the JBus version check get a four-register time zone
                    // block; the others get the two-register form.
                    if (DirisValueCommonUtilityFunctions.CheckTheAvailablityByJBusVersion(Cfg, Protocol, m_SupportedJbusVersion))
                    {
                        regsTimeSynchros = new ushort[4];
                        // The seconds offset goes into registers 0 and 1 only when daylight saving
                        // is enabled; otherwise both are written as 0.
                        if (section_content.DayLightSavingTime == DHCP.Enable)
                        {
                            int timeZone = SetGMTTimeZoneSecondsValue(section_content.GatewayGMTTimeZone);

                            var arrTemp = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(timeZone);
                            regsTimeSynchros[0] = arrTemp[0];
                            regsTimeSynchros[1] = arrTemp[1];
                        }
                        regsTimeSynchros[2] = GetSuitableEnableOrDisbaleValueforEnum(section_content.DayLightSavingTime);
                        regsTimeSynchros[3] = SetGMTTimeZoneValue(section_content.GatewayGMTTimeZone);

                        // Both branches write to m_TimeZoneAddress, and SaveRegister runs only
                        // after that write succeeds. A failure here returns -2 even though the
                        // main block has already been written.
                        result = objprotoval.Write(s_dev_name, sModBuscfg, m_TimeZoneAddress, regsTimeSynchros);
                        if (result != null && result.Success)
                        {
                            result = SaveRegister(s_dev_name, sModBuscfg, value, protocol);
                        }
                        else
                        {
                            result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                        }
                    }
                    else
                    {
                        // Only the time zone value from GatewayTimeZone is sent, split into two
                        // words.
                        regsTimeSynchros = new ushort[2];
                        int timeZone = SetTimeZoneValue(section_content.GatewayTimeZone);

                        var arrTemp = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(timeZone);
                        regsTimeSynchros[0] = arrTemp[0];
                        regsTimeSynchros[1] = arrTemp[1];

                        result = objprotoval.Write(s_dev_name, sModBuscfg, m_TimeZoneAddress, regsTimeSynchros);
                        if (result != null && result.Success)
                        {
                            result = SaveRegister(s_dev_name, sModBuscfg, value, protocol);
                        }
                        else
                        {
                            result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                        }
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
            }
            // Gives time to system to save the result and restart
            Thread.Sleep(5000);
            return result;
        }
    }
}
