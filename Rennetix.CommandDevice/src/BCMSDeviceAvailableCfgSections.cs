/*
 * Checks that the device answers a version query and, when it does, publishes the fixed list of
 * configuration sections it supports. ReadServiceForced sends "B" and reads the reply. Only when
 * the reply contains "Version" does it call AssingAvailableCfgSection and parse the version number
 * into the CAvailableCfgSections service value.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.CommandDevice
{
    public class BCMSDeviceAvailableCfgSections : DeviceValue
    {
        #region Constructors

        public BCMSDeviceAvailableCfgSections()
        {
            m_protoValue = new CommandValue();
            // This is the object that ReadServiceForced fills and returns.
            m_serviceValue = new CAvailableCfgSections();
        }
        #endregion

        #region DeviceValue implementation
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing to do.
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;

            ProtocolCommand.ProtocolCommand protocolDevice = Protocol as ProtocolCommand.ProtocolCommand;
            ProtocolCommand.ServiceCommandCfg servicCfg = Cfg as ProtocolCommand.ServiceCommandCfg;
            CAvailableCfgSections rawValue = m_serviceValue as CAvailableCfgSections;

            // The query is the single command "B"; the reply is read after a 300 ms pause.
            ret = protocolDevice.Write(s_dev_name, servicCfg, "B");
            System.Threading.Thread.Sleep(300);

            if (ret != null && ret.Success)
            {
                string responseValue = protocolDevice.ReadOperation();
                // A reply without "Version" only clears IsDeviceTypeIsGood, and the successful
                // write result is returned instead of a result carrying the service value.
                if (responseValue.Contains("Version"))
                {
                    rawValue.IsDeviceTypeIsGood = true;
                    AssingAvailableCfgSection();
                    var elements = responseValue.Split('\n');
                    elements = elements.Where(p => p != string.Empty).ToArray();

                    if (elements.Length >= 0)
                    {
                        // The version is the last space-separated token of the first non-blank
                        // line, so "Version 2.1" gives 2.1; when the token does not parse,
                        // TryParse leaves 0.
                        var items = elements[0].Split(' ');
                        if (items.Length >= 0)
                        {
                            double tempVersion;
                            double.TryParse(items.Last(), out tempVersion);
                            rawValue.JBusVersion = tempVersion;
                        }
                    }
                    ret = new Protocol.CmdResultOK(s_dev_name,
                         Cfg.ServiceName,
                         ServiceValue);
                }
                else { rawValue.IsDeviceTypeIsGood = false; }
            }
            else
            {
                // A failed or null write result is reported as a communication error under
                // FinalServiceName.
                ret = new Protocol.CmdResult(s_dev_name,
                        Cfg.FinalServiceName,
                        CmdResult.ERROR_COMMUNICATION,
                        string.Format("Unable to read the data"));
            }

            return ret;
        }

        /// <summary>
        /// Replaces the section list with a new one on each call, so repeated reads do not add
        /// duplicates. Six sections are added in a fixed order, each typed by the full name of its
        /// interface; the Alarms entry uses ICfgSectionEvents.
        /// </summary>
        public void AssingAvailableCfgSection()
        {
            CAvailableCfgSections config = m_serviceValue as CAvailableCfgSections;
            config.ConfigurationSections = new List<ConfigurationSection>();
            var list = config.ConfigurationSections;

            var section = new ConfigurationSection();
            section.Type = typeof(ICfgSectionGeneralArchitecture).FullName;
            section.Name = "General Architecture";
            list.Add(section);

            section = new ConfigurationSection();
            section.Type = typeof(ICfgSectionMainBreaker).FullName;
            section.Name = "MainBreaker";
            list.Add(section);

            section = new ConfigurationSection();
            section.Type = typeof(ICfgSectionBranchCircuit).FullName;
            section.Name = "BranchCircuit";
            // Adds to the same list object as list, so the order of the sections is kept.
            config.ConfigurationSections.Add(section);

            section = new ConfigurationSection();
            section.Type = typeof(ICfgSectionEvents).FullName;
            section.Name = "Alarms";
            list.Add(section);

            section = new ConfigurationSection();
            section.Type = typeof(ICfgSectionCommunication).FullName;
            section.Name = "Communication";
            list.Add(section);

            section = new ConfigurationSection();
            section.Type = typeof(ICfgSectionCommands).FullName;
            section.Name = "Commands";
            list.Add(section);
        }
        #endregion
    }
}
