/*
 * Reads and writes network and transformer settings as one ten-word Modbus block at the configured
 * address. Word 0 is the network type, words 1 and 2 the CT secondary and primary, 6 and 7
 * voltage-transformer presence and secondary, and 8 and 9 together the voltage-transformer
 * primary. On read, some words are cast straight to enums while others go through switches. On
 * write, every enum is cast back to its numeric value.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationA17 : DirisValueDirisMeterA17Configuration
    {
        #region Constructor
        public DirisValueNetworkConfigurationA17(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkA17();
        }
        #endregion
        #region DeviceValue Overrides
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult readResult;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkA17 cfg = m_serviceValue as CSectionContentNetworkA17;

            var res = proto.ReadOperation(m_Address, m_Length);
            if (res != null)
            {
                // Words 0 and 1 are cast directly, so the register must equal the enum's numeric
                // value; an out-of-range register yields an enum value with no named member.
                cfg.DeviceNetwork = (NetworkType)res[0];
                cfg.CTSecondary = (CTSecondary)res[1];
                // Word 2 is taken as a raw number, with no scaling.
                cfg.CTPrimary = res[2];
                // Words 3 to 5 of the block are read but not decoded.
                cfg.VoltageTransformerPresent = GetVoltageTransformerFromValue(res[6]);
                cfg.VoltageTransformerSecondary = GetVoltageTransformerSecondaryFromValue(res[7]);
                // Words 8 and 9 are combined into one value, which is then truncated to int.
                TwoWordsModBusValue val = new TwoWordsModBusValue(res[8], res[9]);
                cfg.VoltageTransformerPrimary = (int)val.DoubleValue;
                readResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // On a null read, the content object keeps its previous values.
                readResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DriverEnumError.DATA_RECEIVED_CORRUPTED, string.Format("Unable to read the data"));
            }
            return readResult;
        }

        /// <summary>
        /// Each register value equals the number in a member's name, e.g. 110 gives
        /// VTSecondary_110; any other value falls back to VTSecondary_60.
        /// </summary>
        private VTSecondary GetVoltageTransformerSecondaryFromValue(ushort p)
        {
            VTSecondary transformer = VTSecondary.VTSecondary_60;
            switch (p)
            {
                case 60:
                    transformer = VTSecondary.VTSecondary_60;
                    break;
                case 100:
                    transformer = VTSecondary.VTSecondary_100;
                    break;
                case 110:
                    transformer = VTSecondary.VTSecondary_110;
                    break;
                case 115:
                    transformer = VTSecondary.VTSecondary_115;
                    break;
                case 120:
                    transformer = VTSecondary.VTSecondary_120;
                    break;
                case 173:
                    transformer = VTSecondary.VTSecondary_173;
                    break;
                case 190:
                    transformer = VTSecondary.VTSecondary_190;
                    break;
            }
            return transformer;
        }

        /// <summary>
        /// Only 1 means present; 0 and any other value read as NO.
        /// </summary>
        private VTPresent GetVoltageTransformerFromValue(ushort p)
        {
            VTPresent transformer = VTPresent.NO;
            switch (p)
            {
                case 0:
                    transformer = VTPresent.NO;
                    break;
                case 1:
                    transformer = VTPresent.YES;
                    break;
            }
            return transformer;
        }

        /// <summary>
        /// Left empty; values are set only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Writes all ten words in one call, so words 3 to 5 go out as 0. Enums are cast back to
        /// their numeric values instead of passing through reverse switches, which matches the
        /// direct casts used on read for words 0 and 1. A value of another type gets BAD_PARAMS.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult writeResult = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg srv = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentNetworkA17 c_value = value as CSectionContentNetworkA17;
            if (c_value != null)
            {
                ushort[] o_val = new ushort[10];
                o_val[0] = (ushort)c_value.DeviceNetwork;
                o_val[1] = (ushort)c_value.CTSecondary;
                // Word 2 holds the primary as a single ushort, so values above 65535 do not fit.
                o_val[2] = (ushort)c_value.CTPrimary;
                o_val[6] = (ushort)c_value.VoltageTransformerPresent;
                o_val[7] = (ushort)c_value.VoltageTransformerSecondary;
                // The primary needs two words, placed in slots 8 and 9, the same pair that the
                // read combines.
                ushort[] t_val = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(c_value.VoltageTransformerPrimary);
                o_val[8] = t_val[0];
                o_val[9] = t_val[1];
                writeResult = proto.Write(s_dev_name, srv, m_Address, o_val);
            }
            else
                writeResult = new CmdResult(s_dev_name, service.ServiceName, (int)DriverEnumError.BAD_PARAMS);
            return writeResult;
        }
        #endregion
    }
}
