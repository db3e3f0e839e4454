/*
 * Maps I35 load definitions to and from a block of Modbus registers and reuses the B30 loads
 * configuration for everything else. GetLoadValue decodes a read block into a CLoadDefinition, and
 * SetLoadValue fills a write buffer with the same layout: enable flag, load type, three CT
 * selections, nominal current, a name starting at register 7, then nature and usage at 15 and 16.
 * Depending on the JBUS version, the name is either packed into the buffer or written separately
 * through the protocol.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueLoadsConfigurationI35 : DirisValueLoadsConfigurationB30
    {
        public DirisValueLoadsConfigurationI35(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region overriden methods

        /// <summary>
        /// Overrides the base update with an empty body, so calling it leaves the service value as
        /// it is.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// With null regs, returns a fresh CLoadDefinition with no fields set. Otherwise regs must
        /// hold at least 17 registers, because 15 and 16 are read.
        /// </summary>
        protected override CLoadDefinition GetLoadValue(ushort[] regs, NetworkB30Type network, ushort jbusVersion, string name32Byte)
        {
            CLoadDefinition loadRef = new CLoadDefinition();
            if (regs != null)
            {
                // Only a raw value of 1 enables the load; 0, 2 or any other value disables it.
                loadRef.IsEnabled = (regs[0] == 1);
                loadRef.LoadType = GetLoadType(regs[1]);
                loadRef.CT1 = GetCTUsed(regs[2]);
                loadRef.CT2 = GetCTUsed(regs[3]);
                loadRef.CT3 = GetCTUsed(regs[4]);
                // The I35 layout has only three CT registers, so the fourth CT is always reported
                // as unused.
                loadRef.CT4 = CTUsed.NotUsed;
                loadRef.NominalCurrent = regs[5];
                // Register 6 is skipped. Name decoding starts at register 7 and its form is chosen
                // by jbusVersion and name32Byte.
                string loadName = GetLoadName(regs, jbusVersion, 7, name32Byte);
                loadRef.LoadName = loadName;
                loadRef.Nature = regs[15];
                loadRef.Usage = regs[16];
                loadRef.NetworkType = network;
            }

            return loadRef;
        }

        /// <summary>
        /// writeValuesRegs must have at least 17 entries. Register 6 is never written here and CT4
        /// is not encoded, matching the three-CT read layout.
        /// </summary>
        protected override void SetLoadValue(ushort[] writeValuesRegs, CLoadDefinition load, ushort jbusVersion, ushort loadIndex, string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg)
        {
            writeValuesRegs[0] = (ushort)(load.IsEnabled ? 1 : 0);
            writeValuesRegs[1] = SetLoadType(load.LoadType);
            writeValuesRegs[2] = SetCTUsed(load.CT1);
            writeValuesRegs[3] = SetCTUsed(load.CT2);
            writeValuesRegs[4] = SetCTUsed(load.CT3);
            writeValuesRegs[5] = (ushort)load.NominalCurrent;
            ushort[] wordsFromStr = null;

            // From m_Name32ByteJBusVersion on, when that threshold is non-zero, SetLoadName writes
            // the name through its own protocol access, and buffer registers 7 to 14 are left as
            // they were.
            if (jbusVersion >= m_Name32ByteJBusVersion && m_Name32ByteJBusVersion != 0)
            {
                SetLoadName(load.LoadName, loadIndex, s_dev_name, protocolModBus, serviceModbusCfg);
            }
            else if (jbusVersion >= m_ExtendedNameJBusVersion)
            {
                // Extended names fill eight words into registers 7 to 14. If
                // m_ExtendedNameJBusVersion is 0, every version that missed the first branch lands
                // here.
                wordsFromStr = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.LoadName, 8);
                writeValuesRegs[7] = wordsFromStr[0];
                writeValuesRegs[8] = wordsFromStr[1];
                writeValuesRegs[9] = wordsFromStr[2];
                writeValuesRegs[10] = wordsFromStr[3];
                writeValuesRegs[11] = wordsFromStr[4];
                writeValuesRegs[12] = wordsFromStr[5];
                writeValuesRegs[13] = wordsFromStr[6];
                writeValuesRegs[14] = wordsFromStr[7];
            }
            else
            {
                // Older versions take a four-word name in registers 7 to 10, and registers 11 to
                // 14 keep whatever the buffer already held.
                wordsFromStr = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(load.LoadName, 4);
                writeValuesRegs[7] = wordsFromStr[0];
                writeValuesRegs[8] = wordsFromStr[1];
                writeValuesRegs[9] = wordsFromStr[2];
                writeValuesRegs[10] = wordsFromStr[3];
            }

            // Nature and usage go at the same positions GetLoadValue reads them from.
            writeValuesRegs[15] = (ushort)load.Nature;
            writeValuesRegs[16] = (ushort)load.Usage;
        }

        #endregion overriden methods

    }
}
