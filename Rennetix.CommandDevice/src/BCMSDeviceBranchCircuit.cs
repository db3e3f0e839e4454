/*
 * Reads the breaker size of each branch circuit from one or two panels and writes the sizes back
 * one register at a time. A read queries panel 1 and then panel 2 over the command protocol.
 * InterpretData turns each reply into a list of circuits numbered by channel.
 * UpdateBranchCircuitsInPB splits those lists into the four A and B groups held in the shared
 * service value. PBCount, set by the read, tells WriteServiceForced how to join the groups again.
 * The channel number kept on each circuit chooses the register its value is written to.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolCommand;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.CommandDevice
{
    /// <summary>
    /// Reads and writes breaker sizes for the branch circuits of up to two panels, split into A and
    /// B sides.
    /// </summary>
    public class BCMSDeviceBranchCircuit : DeviceValue
    {
        #region Constructors


        protected const string XML_ATTR_Command = "Command";

        /// <summary>
        /// Prefix for the read commands, taken from the optional Command attribute and left empty
        /// when the node or attribute is absent.
        /// </summary>
        protected string m_Command = string.Empty;
        public BCMSDeviceBranchCircuit(XElement xml_node_param)
        {
            m_protoValue = new CommandValue();
            m_serviceValue = new CSectionContentBranchCircuitBCMS();
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_Command);
                if (attr != null)
                {
                    m_Command = attr.Value;

                }
                else { }
            }
            else { }
        }
        #endregion

        #region DeviceValue implementation
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing to do.
        }

        /// <summary>
        /// If the panel 1 query fails, its failed result is returned, or null if the protocol
        /// returned null. The panel 2 query is handled the same way. In both cases the four groups
        /// stay as the empty lists set below.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;
            string commandResponse = string.Empty;
            string s_cmd;
            ServiceCommandCfg servicCfg = Cfg as ServiceCommandCfg;
            CSectionContentBranchCircuitBCMS rawValue = m_serviceValue as CSectionContentBranchCircuitBCMS;

            // The groups are reset before any query, so a failed read leaves empty lists and none
            // of the circuits from an earlier read.
            rawValue.PB1ABreakerSize = new List<CBranchCircuit>();
            rawValue.PB1BBreakerSize = new List<CBranchCircuit>();
            rawValue.PB2ABreakerSize = new List<CBranchCircuit>();
            rawValue.PB2BBreakerSize = new List<CBranchCircuit>();

            ProtocolCommand.ProtocolCommand protocolCommand = Protocol as ProtocolCommand.ProtocolCommand;
            if (protocolCommand != null)
            {
                // Registers 501 to 572 hold one breaker size per circuit.
                s_cmd = string.Format("{0}{1} {2} {3}", m_Command,"1", "501", "572");
                // The pauses around each write give the unit time to answer before ReadOperation
                // collects the reply.
                System.Threading.Thread.Sleep(500);
                ret = protocolCommand.Write(s_dev_name, servicCfg,s_cmd);
                System.Threading.Thread.Sleep(500);
                if (ret != null && ret.Success)
                {
                    commandResponse = protocolCommand.ReadOperation();
                    var pb1List = InterpretData(commandResponse);

                    System.Threading.Thread.Sleep(500);
                    s_cmd = string.Format("{0}{1} {2} {3}", m_Command, "2", "501", "572");
                    ret = protocolCommand.Write(s_dev_name, servicCfg, s_cmd);
                    System.Threading.Thread.Sleep(500);
                    if (ret == null || !ret.Success)
                        return ret;
                    commandResponse = string.Empty;
                    commandResponse = protocolCommand.ReadOperation();
                    var pb2List = InterpretData(commandResponse);
                    // An empty panel 2 reply means only one panel; a null reply would make
                    // InterpretData throw.
                    rawValue.PBCount = pb2List.Count > 0 ? 2 : 1;

                    // PBCount is passed as the panel-count argument, and it decides how the two
                    // lists are split.
                    UpdateBranchCircuitsInPB(rawValue.PBCount, pb1List, pb2List);

                    ret = new Protocol.CmdResultOK(s_dev_name,
                     servicCfg.ServiceName,
                     m_serviceValue);
                }
            }
            else
            {
                ret = new Protocol.CmdResult(s_dev_name,
                        servicCfg.ServiceName,
                        -2);
            }
            return ret;

        }
        /// <summary>
        /// Channel numbers restart at 1 for each reply, so panel 2 circuits are also numbered from
        /// 1 and do not follow on from panel 1.
        /// </summary>
        private List<CBranchCircuit> InterpretData(string responseValue)
        {
            List<CBranchCircuit> list=new List<CBranchCircuit>();
            CBranchCircuit branchCircuit;
            var lines = responseValue.Split('\n');
            // Only register lines start with " 5"; other lines in the reply are ignored.
            lines = lines.Where(p => p != string.Empty && p.StartsWith(" 5")).ToArray();
            int count = 1;
            foreach (var val in lines)
            {
                var result = val.Split(',');
                // Drops the empty and single-space pieces left between or after commas, so the
                // loop below sees only fields with text.
                result = result.Where(p => p != string.Empty && p != " ").ToArray();
                

                // For example, the field " 501 (   20)" yields the five characters "   20", which
                // are trimmed to 20.
                foreach (var v in result)
                {
                    // Reads five characters after the first bracket; a shorter field or
                    // non-numeric text throws and aborts the whole read.
                    int circuitValue = Convert.ToInt32(v.Substring(v.IndexOf('(') + 1, 5).Trim());
                    // 65535 ends the circuit list for that line; circuits are numbered
                    // consecutively across lines from 1.
                    if (circuitValue != 65535)
                    {
                        branchCircuit=new CBranchCircuit();                        
                        // count advances only for stored circuits, so the 65535 marker never takes
                        // a channel number.
                        branchCircuit.ChannelNumber= count++;
                        branchCircuit.ChannelValue= circuitValue;
                        list.Add(branchCircuit);
                    }
                    else
                        break;
                }
                
            }
            return list;
        }

        /// <summary>
        /// With one panel, all circuits arrive in one list laid out as panel 1 A, panel 2 A, panel
        /// 1 B, panel 2 B; with two, each list holds A then B.
        /// </summary>
        private void UpdateBranchCircuitsInPB(int panelNumber,List<CBranchCircuit> circuitList1,List<CBranchCircuit> circuitList2)
        {
            // Each count is the size of one group. The groups are then cut from the list by ranges
            // of channel numbers, so any circuit past the last range is dropped.
            int pb1ACount = 0;
            int pb1BCount= 0;
            int pb2ACount= 0;
            int pb2BCount= 0;
            CSectionContentBranchCircuitBCMS rawValue = m_serviceValue as CSectionContentBranchCircuitBCMS;
            // A panel count other than 1 or 2 leaves the groups unchanged.
            if (panelNumber == 1)
            {
                // Up to 36 circuits belong to panel 1 alone, half per side; an odd count drops the
                // last circuit.
                if(circuitList1.Count<=36)
                {
                    // For example, 24 circuits give 12 per side: channels 1 to 12 go to panel 1 A
                    // and channels 13 to 24 go to panel 1 B, while both panel 2 groups stay empty.
                    pb1ACount = circuitList1.Count / 2;
                    pb1BCount = circuitList1.Count / 2;
                    pb2ACount = 0;
                    pb2BCount = 0;
                }
                else if(circuitList1.Count == 42)
                {
                    // With 42 circuits the ranges are channels 1 to 12 for panel 1 A, 13 to 21 for
                    // panel 2 A, 22 to 33 for panel 1 B and 34 to 42 for panel 2 B.
                    pb1ACount = 12;
                    pb1BCount = 12;
                    pb2ACount = 9;
                    pb2BCount = 9;
                }
                else if(circuitList1.Count>42)
                {
                    // Above 42, panel 1 takes 18 per side and the rest is halved, so 48 gives 18,
                    // 6, 18, 6; counts from 37 to 41 leave every group empty.
                    pb1ACount = 18;
                    pb1BCount = 18;
                    pb2ACount = (circuitList1.Count-36 ) / 2;
                    pb2BCount = (circuitList1.Count - 36) / 2;
                }

                rawValue.PB1ABreakerSize = circuitList1.Where(p => p.ChannelNumber >= 1 && p.ChannelNumber <=pb1ACount ).ToList();
                rawValue.PB2ABreakerSize = circuitList1.Where(p => p.ChannelNumber > pb1ACount && p.ChannelNumber <= (pb1ACount + pb2ACount)).ToList();
                rawValue.PB1BBreakerSize = circuitList1.Where(p => p.ChannelNumber > (pb1ACount + pb2ACount) && p.ChannelNumber <= (pb1ACount + pb2ACount + pb1BCount)).ToList();
                rawValue.PB2BBreakerSize = circuitList1.Where(p => p.ChannelNumber > (pb1ACount + pb2ACount + pb1BCount) && p.ChannelNumber <= (pb1ACount + pb2ACount + pb1BCount + pb2BCount)).ToList();
            }
            else if (panelNumber == 2)
            {
                // Each panel's list is halved, so 30 circuits give A channels 1 to 15 and B
                // channels 16 to 30. An odd count drops the last circuit.
                pb1ACount = circuitList1.Count / 2;
                pb1BCount = circuitList1.Count / 2;
                pb2ACount = circuitList2.Count / 2;
                pb2BCount = circuitList2.Count / 2;

                rawValue.PB1ABreakerSize = circuitList1.Where(p => p.ChannelNumber >= 1 && p.ChannelNumber <= pb1ACount).ToList();
                rawValue.PB1BBreakerSize = circuitList1.Where(p => p.ChannelNumber > pb1ACount && p.ChannelNumber <= (pb1ACount + pb1BCount)).ToList();
                rawValue.PB2ABreakerSize = circuitList2.Where(p => p.ChannelNumber >= 1 && p.ChannelNumber <= pb2ACount).ToList();
                rawValue.PB2BBreakerSize = circuitList2.Where(p => p.ChannelNumber > pb2ACount && p.ChannelNumber <= (pb2ACount + pb2BCount )).ToList();
            }
        }


        /// <summary>
        /// A PBCount other than 1 or 2 sends nothing and returns null.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult ret = null;
            ProtocolCommand.ProtocolCommand protocolBCMS = Protocol as ProtocolCommand.ProtocolCommand;
            ProtocolCommand.ServiceCommandCfg servicCfg = Cfg as ProtocolCommand.ServiceCommandCfg;
            CSectionContentBranchCircuitBCMS rawValue = value as CSectionContentBranchCircuitBCMS;

            
            if (rawValue != null)
            {
                if (rawValue.PBCount == 1)
                {
                    // Rebuilt in the same order the read split it, so channel numbers line up with
                    // the registers they came from.
                    List<CBranchCircuit> circuitList = new List<CBranchCircuit>();
                    circuitList.AddRange(rawValue.PB1ABreakerSize);
                    circuitList.AddRange(rawValue.PB2ABreakerSize);
                    circuitList.AddRange(rawValue.PB1BBreakerSize);
                    circuitList.AddRange(rawValue.PB2BBreakerSize);
                    // With one panel, every group, including the two panel 2 groups, is written to
                    // panel 1. Each value goes to register 500 plus its own channel number,
                    // whatever its position in the list.
                    ret = WriteBranchCircuitValues(s_dev_name, protocolBCMS, servicCfg, circuitList, 1);
                }

                else if (rawValue.PBCount == 2)
                {
                    List<CBranchCircuit> circuitList1 = new List<CBranchCircuit>();
                    circuitList1.AddRange(rawValue.PB1ABreakerSize);
                    circuitList1.AddRange(rawValue.PB1BBreakerSize);

                    List<CBranchCircuit> circuitList2 = new List<CBranchCircuit>();
                    circuitList2.AddRange(rawValue.PB2ABreakerSize);
                    circuitList2.AddRange(rawValue.PB2BBreakerSize);

                    // Panel 2 is written only after every panel 1 write has succeeded.
                    ret = WriteBranchCircuitValues(s_dev_name, protocolBCMS, servicCfg, circuitList1, 1);
                    if (ret != null && ret.Success)
                    {
                        ret = WriteBranchCircuitValues(s_dev_name, protocolBCMS, servicCfg, circuitList2, 2);
                    }
                }
            }
            else
            {
                ret = new Protocol.CmdResult(s_dev_name,
                        service.ServiceName,
                        -2);
            }
            return ret;
        }
        private ICmdResult WriteBranchCircuitValues(string s_dev_name, ProtocolCommand.ProtocolCommand protocolBCMS, ServiceCommandCfg servicCfg, List<CBranchCircuit> channelList,int panelNumber)
        {
            ICmdResult ret = null;
            string s_cmd;
            string s_valueStr;
            // Null entries are skipped without a write, and a failed or null result ends the loop.
            foreach (var branchCircuit in channelList)
            {
                if (branchCircuit != null)
                {
                    // Register number is 500 plus the channel number, for example channel 3 writes
                    // "M1 503 503 <size>".
                    s_valueStr = (500 + branchCircuit.ChannelNumber).ToString();
                    // Writes use the fixed "M" prefix in place of the prefix configured for reads.
                    s_cmd = string.Format("{0}{1} {2} {3} {4}", "M", panelNumber.ToString(), s_valueStr, s_valueStr, branchCircuit.ChannelValue);
                    System.Threading.Thread.Sleep(100);
                    ret = protocolBCMS.Write(s_dev_name, servicCfg, s_cmd);
                    if (ret == null || !ret.Success)
                        break;
                }
            }
            // Returns the first failed write result, else the last write result, or null if the
            // list is empty or holds only nulls.
            return ret;
        }
        #endregion
    }
}
