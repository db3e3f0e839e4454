/*
 * Reads and writes the meter's network settings over ModBus, using three registers: network type,
 * CT secondary and CT primary. A read fetches them as one block and decodes them with
 * CommonConfigEnum into the shared service value, and it refreshes the list of CT primary choices.
 * A write encodes them with the private mappers in this class, sends three single-register writes
 * in a fixed order, and calls SaveRegister only when all three succeed. The decoders used on read
 * and the encoders used on write must agree, or a written value will not read back unchanged.
 */
using System;
using System.Collections.Generic;
using Rennetix.Services;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;



namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reads and writes network type, CT secondary and CT primary, three consecutive registers from
    /// m_Address.
    /// </summary>
    public class DirisValueNetworkConfigurationA14 : DirisValueCountisConfiguration
    {
        /// <summary>
        /// Prefix joined with a CountisE43CTPrimary name to build the text identifier of each
        /// choice.
        /// </summary>
        protected const string COUNTIS_CT_PRIMARY = "CountisE43CTPrimary_";

        /// <summary>
        /// The constructor puts a CSectionContentNetworkCountisE43 into m_serviceValue.
        /// ReadServiceForced casts it back with as, so another type there would give null and the
        /// first field assignment would throw.
        /// </summary>
        public DirisValueNetworkConfigurationA14(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkCountisE43(); 

        }

        /// <summary>
        /// Fills the choice list before checking the read, so it is present even when the read
        /// fails.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] regArray;
            // Requires base.Protocol to be a ProtocolModBus; otherwise the cast gives null and
            // ReadOperation below throws a NullReferenceException.
            ProtocolModBus.ProtocolModBus protocol = (base.Protocol as ProtocolModBus.ProtocolModBus); 
            var val = m_serviceValue as CSectionContentNetworkCountisE43; 
            // The decoding below uses indexes 0 to 2, so m_Length must be at least 3 for a
            // successful read to be indexed without an IndexOutOfRangeException.
            regArray = protocol.ReadOperation(m_Address, m_Length);
            // The choice list is rebuilt on every read.
            val.AvailableCTPrimary = GetAvailableCTPrimaryValue();

            // A null array signals a failed read. In that case DeviceNetwork, CTSecondary and
            // CTPrimary keep whatever values they held before, because only the choice list was
            // refreshed above.
            if (regArray != null)
            {

                // Register order is network type, CT secondary, CT primary; WriteServiceForced
                // writes them to the same offsets.
                val.DeviceNetwork = CommonConfigEnum.GetNetworkType(regArray[0]);
                val.CTSecondary = CommonConfigEnum.GetCTSecondary(regArray[1]);
                val.CTPrimary = CommonConfigEnum.GetCTPrimaryFromValue(regArray[2]);

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // -4 reports a failed read.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4,
                string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Does nothing; all decoding from registers happens in ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }



        /// <summary>
        /// Lists every CT primary rating the tool may offer; keep it in step with the cases in
        /// GetValueFromCTPrimary.
        /// </summary>
        private IList<EnumValue> GetAvailableCTPrimaryValue()
        {
            // Only the list built on this object is returned; the object itself is dropped.
            CSectionContentNetworkCountisE43 val = new CSectionContentNetworkCountisE43();
            val.AvailableCTPrimary = new List<EnumValue>();


            // The 27 entries run in ascending rating order from 10 to 2500. Value is the enum
            // member's integer, and EnumStringId joins the prefix and the member name, for example
            // CountisE43CTPrimary_CTPrimary750.
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary10, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary10 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary25, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary25 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary30, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary30 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary40, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary40 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary50, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary50 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary60, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary60 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary75, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary75 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary100, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary100 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary125, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary125 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary150, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary150 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary160, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary160 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary200, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary200 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary250, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary250 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary300, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary300 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary400, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary400 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary500, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary500 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary600, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary600 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary700, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary700 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary750, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary750 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary800, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary800 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary1000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary1000 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary1200, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary1200 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary1250, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary1250 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary1500, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary1500 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary1600, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary1600 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary2000, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary2000 });
            val.AvailableCTPrimary.Add(new EnumValue() { Value = (int)CountisE43CTPrimary.CTPrimary2500, EnumStringId = COUNTIS_CT_PRIMARY + CountisE43CTPrimary.CTPrimary2500 });
            return val.AvailableCTPrimary;
        }

        /// <summary>
        /// Writes the three registers one at a time at m_Address, m_Address + 1 and m_Address + 2.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {

            ICmdResult result = null;
            ushort[] regArray;
            // Both casts are preconditions. With a non-ModBus protocol, proto is null and Write
            // throws; serv is passed to every Write and is read in the error branch.
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;
            var val = value as CSectionContentNetworkCountisE43;
            if (val != null)
            {
                // One single-element buffer is used for all three writes, with its element
                // overwritten just before each call.
                regArray = new ushort[1];
                // Example: NetworkType.Unbalanced puts 5 in the buffer, which is written at
                // m_Address.
                regArray[0] = GetNetworkTypeValue(val.DeviceNetwork);
                // Each write runs only after the previous one succeeded, so the first failure is
                // returned and SaveRegister runs only when all three writes succeed.
                result = proto.Write(s_dev_name, serv, m_Address, regArray);
                // The null check also stops the chain when Write returns null; result then stays
                // null, every later check fails the same way, and the method returns null.
                if (result != null && result.Success)
                {
                    // Example: CTSecondary.FIve writes 5 at m_Address + 1, the register
                    // ReadServiceForced decodes with CommonConfigEnum.GetCTSecondary.
                    regArray[0] = GetValueFromCTSecondary(val.CTSecondary);
                    // Convert.ToUInt16 throws OverflowException if m_Address + 1 passes 65535.
                    result = proto.Write(s_dev_name, serv, Convert.ToUInt16(m_Address + 1), regArray);
                }
                // Runs only if the CT secondary write succeeded. If the network type write failed,
                // the secondary write was skipped and result still holds that first failure.
                if (result != null && result.Success)
                {
                    // The ampere value goes to m_Address + 2, which ReadServiceForced decodes with
                    // GetCTPrimaryFromValue.
                    regArray[0] = GetValueFromCTPrimary(val.CTPrimary);
                    result = proto.Write(s_dev_name, serv, Convert.ToUInt16(m_Address + 2), regArray);
                }
                if (result != null && result.Success)
                {
                    // The settings are saved only after the CT primary write succeeds.
                    result = SaveRegister(s_dev_name, service, value, protocol);
                }


            }
            else
            {
                // -2 reports a value that is not a CSectionContentNetworkCountisE43.
                result = new CmdResult(s_dev_name, serv.ServiceName, -2);
            }

            // Returns one of these: the first failed or null Write result, the SaveRegister
            // result, or the -2 result.
            return result;
        }
        /// <summary>
        /// Register code for each network type, 0 to 5; any other value writes 0, the same as
        /// Single.
        /// </summary>
        private ushort GetNetworkTypeValue(NetworkType networkType)
        {
            // The switch names six network types. A NetworkType member without a case here falls
            // to default and is written as 0.
            switch (networkType)
            {
                case NetworkType.Single:
                    return 0;
                case NetworkType.Distributed:
                    return 1;
                case NetworkType.Two:
                    return 2;
                case NetworkType.Three:
                    return 3;
                case NetworkType.Four:
                    return 4;
                case NetworkType.Unbalanced:
                    return 5;
                // Also catches integers cast to NetworkType that match no named member.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The register holds the secondary current itself, 1 or 5; other values write 1.
        /// </summary>
        private ushort GetValueFromCTSecondary(CTSecondary cTSecondary)
        {
            switch (cTSecondary)
            {
                case CTSecondary.FIve:
                    return 5;
                case CTSecondary.One:
                    return 1;
            }
            return 1;
        }

        /// <summary>
        /// The register holds the primary rating in amperes, so CTPrimary750 writes 750.
        /// </summary>
        private ushort GetValueFromCTPrimary(CountisE43CTPrimary dirisCTPrimary)
        {
            // Each case returns the number in its member name. A member left without a case here
            // falls through and is written as 10 instead of its own rating.
            switch (dirisCTPrimary)
            {
                case CountisE43CTPrimary.CTPrimary10:
                    return 10;
                case CountisE43CTPrimary.CTPrimary25:
                    return 25;
                case CountisE43CTPrimary.CTPrimary30:
                    return 30;
                case CountisE43CTPrimary.CTPrimary40:
                    return 40;
                case CountisE43CTPrimary.CTPrimary50:
                    return 50;
                case CountisE43CTPrimary.CTPrimary60:
                    return 60;
                case CountisE43CTPrimary.CTPrimary75:
                    return 75;
                case CountisE43CTPrimary.CTPrimary100:
                    return 100;
                case CountisE43CTPrimary.CTPrimary125:
                    return 125;
                case CountisE43CTPrimary.CTPrimary150:
                    return 150;
                case CountisE43CTPrimary.CTPrimary160:
                    return 160;
                case CountisE43CTPrimary.CTPrimary200:
                    return 200;
                case CountisE43CTPrimary.CTPrimary250:
                    return 250;
                case CountisE43CTPrimary.CTPrimary300:
                    return 300;
                case CountisE43CTPrimary.CTPrimary400:
                    return 400;
                case CountisE43CTPrimary.CTPrimary500:
                    return 500;
                case CountisE43CTPrimary.CTPrimary600:
                    return 600;
                case CountisE43CTPrimary.CTPrimary700:
                    return 700;
                case CountisE43CTPrimary.CTPrimary750:
                    return 750;
                case CountisE43CTPrimary.CTPrimary800:
                    return 800;
                case CountisE43CTPrimary.CTPrimary1000:
                    return 1000;
                case CountisE43CTPrimary.CTPrimary1200:
                    return 1200;
                case CountisE43CTPrimary.CTPrimary1250:
                    return 1250;
                case CountisE43CTPrimary.CTPrimary1500:
                    return 1500;
                case CountisE43CTPrimary.CTPrimary1600:
                    return 1600;
                case CountisE43CTPrimary.CTPrimary2000:
                    return 2000;
                case CountisE43CTPrimary.CTPrimary2500:
                    return 2500;
            }
            // Values not in the list write 10, the smallest rating.
            return 10;
        }
    }
}
