/*
 * Offers six reset entries, each named by one service name string, and sends the matching text
 * commands for the entries a caller selects. UpdateServiceValue fills the list of available
 * resets. WriteServiceForced turns the names in the selected entries into commands through
 * UpdateCommandList, collects them in the commandList field and then sends them one by one.
 * ReadServiceForced does not talk to the device.
 */
using System.Collections.Generic;
using System.Threading;
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using Rennetix.Manager;


namespace Rennetix.CommandDevice
{
    public class BCMSDeviceResetServices : DeviceValue
    {
        /// <summary>
        /// Rebuilt by every WriteServiceForced call; it holds the commands in the order the
        /// selected names were found, duplicates included.
        /// </summary>
        private List<string> commandList = new List<string>();

        public BCMSDeviceResetServices()
        {
            m_protoValue = new CommandValue();
            m_serviceValue = new CResetServices();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();
            IResetService singleItem = new CResetService();
            singleItem.ResetParameters.Add("Rennetix.Services.Energy.IMainEnergyPB1");
            (this.m_serviceValue as CResetServices).AvailableValues.Add(singleItem);

            singleItem = new CResetService();
            singleItem.ResetParameters.Add("Rennetix.Services.Energy.IBranchEnergyPB1");
            (this.m_serviceValue as CResetServices).AvailableValues.Add(singleItem);

            singleItem = new CResetService();
            singleItem.ResetParameters.Add("Rennetix.Services.Energy.IMinMaxPB1");
            (this.m_serviceValue as CResetServices).AvailableValues.Add(singleItem);

            singleItem = new CResetService();
            singleItem.ResetParameters.Add("Rennetix.Services.Energy.IMainEnergyPB2");
            (this.m_serviceValue as CResetServices).AvailableValues.Add(singleItem);

            singleItem = new CResetService();
            singleItem.ResetParameters.Add("Rennetix.Services.Energy.IBranchEnergyPB2");
            (this.m_serviceValue as CResetServices).AvailableValues.Add(singleItem);

            singleItem = new CResetService();
            singleItem.ResetParameters.Add("Rennetix.Services.Energy.IMinMaxPB2");
            (this.m_serviceValue as CResetServices).AvailableValues.Add(singleItem);

        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {   // only one read param for all services in this device.
            ICmdResult retResult;
            ProtocolCommand.ProtocolCommand protocol = this.Protocol as ProtocolCommand.ProtocolCommand;

            ushort[] tparam = new ushort[1];
            // Pushes a one-element ushort array, whose single value is 0, to the cache manager
            // under FinalServiceName; nothing is sent to the device.
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, tparam, null);

            retResult = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, GetServiceValue(param));

            return retResult;
        }

        /// <summary>
        /// write value order
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result;
            ProtocolCommand.ProtocolCommand protocolCmd = this.Protocol as ProtocolCommand.ProtocolCommand;
            ServiceCommandCfg cmdCfg = this.Cfg as ServiceCommandCfg;

            if (value is CResetServices)
            {
                CResetServices val = value as CResetServices;
                // Clearing first drops the commands left over from the previous write.
                commandList.Clear();
                foreach (var v in val.SelectedValues)
                {
                    foreach (var item in v.ResetParameters)
                    {
                        // Names that UpdateCommandList does not know add no command, and a name
                        // selected twice produces its command twice.
                        UpdateCommandList(item);

                    }
                }


                // With no selection, no command is sent and OK is returned; otherwise the
                // sequence stops at the first failed write, and that result is returned.
                result = new CmdResultOK(s_dev_name, cmdCfg.ServiceName);
                foreach (string command in commandList)
                {
                    // Each command is preceded by a 250 ms pause, including the first.
                    Thread.Sleep(250);
                    result = protocolCmd.Write(s_dev_name, cmdCfg, command);
                    if (result == null || !result.Success)
                        break;
                }

            }
            else
            {// responce with error
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }

        /// <summary>
        /// Compares the name against six fixed service names and appends the matching command, with
        /// M1_ for the PB1 names and M2_ for the PB2 names; the names are distinct, so each call
        /// adds at most one command.
        /// </summary>
        private void UpdateCommandList(string deviceSeviceName)
        {
            if (deviceSeviceName == "Rennetix.Services.Energy.IMainEnergyPB1")
                commandList.Add("M1_KM");
            if (deviceSeviceName == "Rennetix.Services.Energy.IBranchEnergyPB1")
                commandList.Add("M1_K");
            if (deviceSeviceName == "Rennetix.Services.Energy.IMinMaxPB1")
                commandList.Add("M1_R");
            if (deviceSeviceName == "Rennetix.Services.Energy.IMainEnergyPB2")
                commandList.Add("M2_KM");
            if (deviceSeviceName == "Rennetix.Services.Energy.IBranchEnergyPB2")
                commandList.Add("M2_K");
            if (deviceSeviceName == "Rennetix.Services.Energy.IMinMaxPB2")
                commandList.Add("M2_R");
        }

    }
}
