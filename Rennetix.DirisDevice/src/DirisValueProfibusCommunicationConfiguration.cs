/*
 * Reads and writes a Profibus configuration over ModBus registers: the extension parameter and
 * diagnostic flags, a station address and a list of module address and size pairs. The constructor
 * takes the modules and station register ranges from XML attributes, while m_Address and m_Length
 * are inherited. ReadServiceForced fills the cached CSectionContentProfibus from three register
 * reads. WriteServiceForced unlocks, then writes the flags, the station address and the modules in
 * that order before saving, and stops with -2 at the first failed step. Both methods must agree
 * that each module takes two words, address first.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Profibus settings live in three register blocks: the extension flags at m_Address, the
    /// modules list, and the station address.
    /// </summary>
    public class DirisValueProfibusCommunicationConfiguration : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// The modules length counts words, not modules, so the block holds half as many modules as
        /// its length.
        /// </summary>
        protected const string XML_ATTR_ADDRESS_PROFIBUS_MODULES = "AddressProfibusModules";

        protected const string XML_ATTR_LENGTH_PROFIBUS_MODULES = "LengthProfibusModules";

        /// <summary>
        /// Only the first register of the station address block is ever read or written.
        /// </summary>
        protected const string XML_ATTR_ADDRESS_PROFIBUS_ADDRESS = "AddressProfibusAddress";

        protected const string XML_ATTR_LENGTH_PROFIBUS_ADDRESS = "LengthProfibusAddress";

        protected ushort m_AddressProfibusModules;

        protected ushort m_LengthProfibusModules;

        protected ushort m_AddressProfibusAddress;

        protected ushort m_LengthProfibusAddress;

        /// <summary>
        /// Any address or length attribute that is missing or unparsable stays 0.
        /// </summary>
        public DirisValueProfibusCommunicationConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
            // These are set before the null check, so an instance built from a null node still has
            // a value object to fill, with every extra address and length at 0.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentProfibus();
          
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_PROFIBUS_MODULES);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_AddressProfibusModules);
                }

                attr = xml_node_param.Attribute(XML_ATTR_LENGTH_PROFIBUS_MODULES);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_LengthProfibusModules);
                }

                attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_PROFIBUS_ADDRESS);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_AddressProfibusAddress);
                }

                attr = xml_node_param.Attribute(XML_ATTR_LENGTH_PROFIBUS_ADDRESS);

                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_LengthProfibusAddress);
                }
            }
        }
          
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // nothing to do here...
        }

        public override Rennetix.Services.ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] regs = null;
            ushort[] regs2 = null;
            ushort[] regs3 = null;

            var objprotoval = (Protocol as ProtocolModBus.ProtocolModBus);
            var srandom = (m_serviceValue as CSectionContentProfibus);

            // All three reads are issued before any result is checked; the modules block is
            // optional and gives an empty list when it is null.
            regs = objprotoval.ReadOperation(m_Address, m_Length);
            regs2 = objprotoval.ReadOperation(m_AddressProfibusModules, m_LengthProfibusModules);
            regs3 = objprotoval.ReadOperation(m_AddressProfibusAddress, m_LengthProfibusAddress);
            // Both the flags and the station blocks are required; if either read fails, -4 is
            // returned and the cached value keeps its earlier content, even when the modules read
            // succeeded.
            if (regs != null && regs3 != null)
            {
                // The raw register is cast to the enum without a range check, so a code with no
                // named member is kept as that number.
                srandom.ExtParam = (ProfibusExtNoYesValue) regs[0];
                srandom.ExtDiag = (ProfibusExtNoYesValue) regs[1];
                // Any further registers in the station block are ignored, whatever
                // m_LengthProfibusAddress is.
                srandom.Address = regs3[0];
                
                // A new list replaces Modules on each successful read, so entries from an earlier
                // read never linger.
                List<CfgProfibusModuleItem> lvar = new List<CfgProfibusModuleItem>();

                if (regs2 != null)
                {
                    int nbvar = 0;

                    // Modules come as address and size pairs, so an odd m_LengthProfibusModules
                    // would read past the end of regs2.
                    for (int i = 0; i < m_LengthProfibusModules; i += 2)
                    {
                        CfgProfibusModuleItem item = new CfgProfibusModuleItem();
                        item.AddressVar = regs2[i];
                        item.SizeVar = regs2[i + 1];
                        // ItemNumber counts from 1, so a length of 6 gives items 1, 2 and 3.
                        item.ItemNumber = nbvar + 1;
                        lvar.Add(item);
                        nbvar++;
                    }
                }

                srandom.Modules = lvar;

                result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                result = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));

            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regs;
            ushort[] regsmodules;
            ushort[] regsaddress;

            var objprotoval = (protocol as ProtocolModBus.ProtocolModBus);
            var sModBuscfg = (service as ProtocolModBus.ServiceModBusCfg);
            var section_content = (value as CSectionContentProfibus);

            // Each module needs two words, so with m_LengthProfibusModules 6 at most 3 modules
            // pass; 4 modules need 8 words, which is more than 6, and give -2 before
            // UnlockRegister is called.
            if (section_content == null || section_content.Modules.Count * 2 > m_LengthProfibusModules)
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                return result;
            }
            else
            {
                // A null or failed unlock result is replaced by -2, and nothing is written.
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    // Only regs[0] and regs[1] are set; the remaining registers in this block are
                    // written as zero.
                    regs = new ushort[m_Length];
                    regs[0] = (ushort) section_content.ExtParam;
                    regs[1] = (ushort) section_content.ExtDiag;

                    result = objprotoval.Write(s_dev_name, sModBuscfg, m_Address, regs);
                    if (result != null && result.Success)
                    {
                        // Index 0 is assigned below, so m_LengthProfibusAddress must be at least
                        // 1.
                        regsaddress = new ushort[m_LengthProfibusAddress];
                        regsaddress[0] = (ushort)section_content.Address;

                        result = objprotoval.Write(s_dev_name, sModBuscfg, m_AddressProfibusAddress, regsaddress);
                        if (result != null && result.Success)
                        {
                            // Unused module slots stay zero; more than
                            // m_LengthProfibusModules/2 modules are rejected before any write.
                            regsmodules = new ushort[m_LengthProfibusModules];
                            int index = 0;

                            foreach (CfgProfibusModuleItem itemcfg in section_content.Modules)
                            {
                                // For example, modules (10, 4) and (20, 2) fill words 10, 4, 20
                                // and 2, followed by zeros, which is the same pair order that
                                // ReadServiceForced expects.
                                regsmodules[index] = (ushort) itemcfg.AddressVar;
                                regsmodules[index + 1] = (ushort) itemcfg.SizeVar;
                                index += 2;
                            }

                            result = objprotoval.Write(s_dev_name, sModBuscfg, m_AddressProfibusModules, regsmodules);
                            if (result != null && result.Success)
                            {
                                // OK is returned only when SaveRegister succeeds; otherwise its
                                // result is returned.
                                result = SaveRegister(s_dev_name, sModBuscfg, value, protocol);
                                if (result != null && result.Success)
                                {
                                    // The written object becomes the cached value, so ServiceValue
                                    // in the OK result holds what was sent until the next device
                                    // read fills it again.
                                    this.m_serviceValue = section_content;
                                    result = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                                }
                            }
                            else
                            {
                                // The Write result is discarded here. Every failed step in this
                                // chain gives the same -2 code, so the result cannot show which
                                // step failed.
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
                    }
                }
                else
                {
                    result = new Rennetix.Protocol.CmdResult(s_dev_name, sModBuscfg.ServiceName, -2);
                }
            }

            return result;
        }
    }
}
