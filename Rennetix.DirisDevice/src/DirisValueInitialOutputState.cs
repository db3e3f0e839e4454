/*
 * Reads and writes one boolean "initial output state" per output over Modbus.
 * outputAddressPerOutputSettings holds one register offset per output and comes from an XML
 * attribute, defaulting to a single offset of 0. UpdateServiceValue maps the read register block
 * to one boolean per offset. WriteServiceForced writes every entry flagged Reset to the service
 * start address plus its offset, then calls SaveRegister. SaveRegister writes SaveRegisterValue to
 * SaveRegisterAddress; subclasses change these two properties after the base constructor has run.
 */
using System;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueInitialOutputState : DeviceValue
    {
        public const ushort m_AddressSettingArea = 0x9BC3;//39875
        public const string XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING = "AlarmsAddressesPerOutputSetting";
        private log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(DirisValueInitialOutputState));
        /// <summary>
        /// Defaults to one offset of 0, so without the attribute a single output is handled at the
        /// start address.
        /// </summary>
        protected int[] outputAddressPerOutputSettings = new int[1];

        /// <summary>
        /// Leaves the offsets at their default single 0.
        /// </summary>
        public DirisValueInitialOutputState()
        {            
            m_serviceValue = new CInitialOutputStates();
            m_protoValue = new ModBusValue();
            SaveRegisterAddress = 0xE200;
            SaveRegisterValue = 0xA1;
        }
        public DirisValueInitialOutputState(XElement xml_node_param)
        {
            m_serviceValue = new CInitialOutputStates();
            m_protoValue = new ModBusValue();                        

            // xml_node_param must not be null, because Attribute is called on it directly.
            XAttribute attrib = xml_node_param.Attribute(XML_ATTR_ALARMS_ADDRESSES_PER_OUTPUT_SETTING);
            if (attrib != null)
            {
                // A single number is read as one offset. With two or more comma-separated numbers,
                // for example "0,2,4,6,8,10", every entry becomes an offset.
                if (!Regex.IsMatch(attrib.Value, @"(\d+,)+\d+", RegexOptions.IgnorePatternWhitespace))
                {
                    // Convert.ToUInt16 throws on non-numeric text or values above 65535, so a bad
                    // single offset fails construction.
                    outputAddressPerOutputSettings[0] = Convert.ToUInt16(attrib.Value);
                }
                else
                {
                    // int.Parse accepts surrounding spaces, so "0, 2, 4" yields offsets [0, 2, 4]
                    // and three outputs.
                    outputAddressPerOutputSettings = attrib.Value.Split(',').Select(s => int.Parse(s)).ToArray();
                }
            }
            else
            {
            }

            
            // These are the same save defaults as the parameterless constructor; derived
            // constructors overwrite them after this body runs.
            SaveRegisterAddress = 0xE200;//57856;
            SaveRegisterValue = 0xA1;
        }
        /// <summary>
        /// Register written by SaveRegister after the per-output writes.
        /// </summary>
        public UInt16 SaveRegisterAddress
        {
            get;set;
        }
        public UInt16 SaveRegisterValue
        {
            get;set;
        }
        /// <summary>
        /// The read runs only when the availability check passes. Otherwise the result carries code
        /// -1 and no bus access happens.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;
            if (CheckTheAvailablityOfThisService(Cfg, Protocol)) {                
                ret = Protocol.ReadServiceForced(s_dev_name, this.Cfg);
            }
            else
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, -1, "Device is not in good configuration, respective module not present");

            return ret;
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // A new object is built and replaces m_serviceValue at the end. If no registers were
            // read, the service value becomes this unfilled instance.
            CInitialOutputStates tmpOutputState = new CInitialOutputStates();
            ModBusValue modbusValue = m_protoValue as ModBusValue;
           
            if(modbusValue.ValueAsRegisters!=null)
            {
                (m_serviceValue as CInitialOutputStates).InitialOutputStates.Clear();
                // Dev note : Initial output state is not a part of the monitored value. No caching for initials output state.
                for (int i = 0; i < outputAddressPerOutputSettings.Length; ++i)
                {
                   // Each offset indexes the register block, and any nonzero word counts as true.
                   // With offsets [0, 3] and registers [1, 0, 0, 5], the result is true, true. An
                   // offset past the block's end throws IndexOutOfRangeException.
                   tmpOutputState.InitialOutputStates.Add(new CInitialOutputState
                    {
                        InitialOutputState = Convert.ToBoolean(modbusValue.ValueAsRegisters[outputAddressPerOutputSettings[i]])
                    });
                }
            }            
            m_serviceValue = tmpOutputState;
        }
        public ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            ushort[] _QValue = new ushort[1];
            _QValue[0] = SaveRegisterValue;
            // protocol must be a ProtocolModBus; a different type gives null here and the call
            // throws.
            result = protocolModBus.Write(s_dev_name, serviceModBusCfg, SaveRegisterAddress, _QValue);

            return result; 
        }
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // index walks the offsets in step with the list entries. More entries than offsets
            // throws IndexOutOfRangeException.
            ushort index = 0;
            ICmdResult result = null;
            ICmdResult failedResult = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;
            CInitialOutputStates serviceValue = value as CInitialOutputStates;
            ushort[] _QValue = new ushort[1];           
            foreach (CInitialOutputState _val in serviceValue.InitialOutputStates)
            {
                // service must be a ServiceModBusFrameCfg to supply StartAddress.
                ushort addressFromConfService = ((service as ServiceModBusFrameCfg).StartAddress);                
                // With StartAddress 1000 and offsets [0, 2, 4], the third entry goes to 1004. The
                // ushort cast wraps in an unchecked context, so 65535 + 2 gives 1.
                ushort modbusAddress = (ushort)(addressFromConfService + outputAddressPerOutputSettings[index++]);
                // index has already advanced, so skipped entries still consume their offset and
                // positions stay aligned.
                if (_val.Reset)
                {
                    // true is written as 1 and false as 0.
                    _QValue[0] = Convert.ToUInt16(_val.InitialOutputState);
                    result = protocolModBus.Write(s_dev_name, serviceModBusCfg, modbusAddress, _QValue);
                    // Only the first failure is kept; a null result is not counted as a failure.
                    if (failedResult == null && result != null && !result.Success)
                        failedResult = result;
                }
            }
            // The save runs even when an earlier write failed; the first failed write is
            // returned, else the save result.
            result = SaveRegister(s_dev_name, serviceModBusCfg, value, protocol);
            return failedResult ?? result;
        }
    }
}
