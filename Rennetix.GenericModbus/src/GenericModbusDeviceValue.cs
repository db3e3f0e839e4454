/*
 * Turns the raw Modbus registers or coils read for one configured service into a typed value, and
 * defines device classes that pair a generic Modbus device with a TCP, RTU-over-TCP or serial
 * driver. The XML constructor fills CfgParams with unit, label, data type and service type.
 * ReadServiceForced can overwrite CfgParams and the service's ServiceModBusCfg from read
 * parameters, then hands the read to the protocol. UpdateServiceValue then picks the register or
 * coil decoder from the function code and stores the decoded CObject in a CReadProtocol service
 * value. The register decoder checks that the configured Len matches the word count of each
 * fixed-size type.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;
using System.Linq;
using Rennetix.Driver;

namespace Rennetix.GenericModbus
{
    //-----------------------------------------------------------------------------------------------------
    public class GenericModbusDeviceValue : DeviceValueWithParam
    {
        /// <summary>
        /// Attribute names that the XElement constructor reads from the service's parameter node; a
        /// missing attribute leaves the matching CfgParams member at its default.
        /// </summary>
        public const string XML_ATTR_UNIT_VALUE = "Unit";
        public const string XML_ATTR_SERV_LABEL = "ServiceLabel";
        public const string XML_ATTR_DATATYPE_VALUE = "DataType";
        public const string XML_ATTR_SERV_TYPE = "ServiceType";

        /// <summary>
        /// Per-service settings. ReadServiceForced passes them to the protocol, and
        /// UpdateServiceValue and ConvertTo read the unit and data type from them to decode each
        /// read.
        /// </summary>
        public Protocol.ParameterCfg CfgParams { get; set; }
        public GenericModbusDeviceValue() : base()
        {
            // UpdateServiceValue casts m_protoValue to ModBusValue and reads ValueAsRegisters or
            // ValueAsCoils from it, so it must stay a ModBusValue-derived instance.
            m_protoValue = new GenericModbusValue();
            // Starts with a CReadProtocol service value, the same type that UpdateServiceValue
            // later asks GetOrCreateServiceValue for.
            SetServiceValue(new CReadProtocol(), null);
            CfgParams = new Protocol.ParameterCfg();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the protocol value and service value exist
        /// before the XML is applied.
        /// </summary>
        public GenericModbusDeviceValue(XElement xml_node_param) : this()
        {
            // Replaces the instance created by this() with a fresh one, so every setting below
            // starts from its default.
            CfgParams = new Protocol.ParameterCfg();
            // A null node leaves all four settings at their defaults.
            if (xml_node_param != null)
            {
                var unit = xml_node_param.Attribute(XML_ATTR_UNIT_VALUE);
                if (unit != null)
                {
                    // An empty attribute is ignored, so Unit="" keeps the default unit rather than
                    // clearing it.
                    if (unit.Value != null && unit.Value != string.Empty)
                    {
                        CfgParams.Unit = unit.Value;
                    }
                }
                unit = xml_node_param.Attribute(XML_ATTR_SERV_LABEL);
                if (unit != null)
                {
                    if (unit.Value != null && unit.Value != string.Empty)
                    {
                        CfgParams.ServiceLabel = unit.Value;
                    }
                }
                unit = xml_node_param.Attribute(XML_ATTR_DATATYPE_VALUE);
                if (unit != null)
                {
                    // The initial Bit is only a placeholder for the out argument. Enum.TryParse is
                    // case-sensitive and also accepts numeric text. When parsing fails,
                    // CfgParams.DataType keeps its previous value.
                    DataType datatype = DataType.Bit;
                    if (Enum.TryParse(unit.Value, out datatype))
                    {
                        CfgParams.DataType = datatype;
                    }
                }
                unit = xml_node_param.Attribute(XML_ATTR_SERV_TYPE);
                if (unit != null)
                {
                    if (unit.Value != null && unit.Value != string.Empty)
                    {
                        CfgParams.ServiceType = unit.Value;
                    }
                }
            }
            else
            {
                /* no parameter defined in configuration */
            }
        }

        /// <summary>
        /// Rebuilds the published value from the last data the protocol value holds. Function codes
        /// 3 and 4 are the Modbus register reads (holding and input registers), so they use the
        /// ushort decoder. Every other code, such as 1 or 2 for coils and discrete inputs, uses the
        /// bool decoder.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue GetValue = m_protoValue as ModBusValue;
            ServiceModBusCfg cfg1 = base.Cfg as ServiceModBusCfg;
            // Fetches or creates the CReadProtocol tied to cacheParam and fills its Unit and
            // CObjectValue below.
            CReadProtocol semV = GetOrCreateServiceValue(cacheParam, typeof(CReadProtocol)) as CReadProtocol;
            semV.Unit = CfgParams.Unit;
            if (cfg1.FunctionCode == 3 || cfg1.FunctionCode == 4)
            {
                // cfg1.Len is the register count that was requested, and the decoder checks it
                // against the width of the data type.
                semV.CObjectValue = ConvertTo(CfgParams.DataType, GetValue.ValueAsRegisters, cfg1.Len);
            }
            else
            {
                // For coil reads Len is a coil count, and the bool overload uses it only for
                // BitArray.
                semV.CObjectValue = ConvertTo(CfgParams.DataType, GetValue.ValueAsCoils, cfg1.Len);
            }
        }
        /// <summary>
        /// Register decoder. Each element of value is one 16-bit Modbus word, and len is the
        /// configured word count. Fixed-size types throw ParametersException when len differs from
        /// their width, for example SignedInt with len 4. Array types trust len, so value must hold
        /// at least len words or indexing throws.
        /// </summary>
        private CObject ConvertTo(DataType dataType, ushort[] value, ushort len)
        {
            byte[] bytesValue = null;
            CObject cObject = null;

            switch (dataType)
            {
                case DataType.SignedByte:
                    cObject = new CSByte();
                    if (len == 1)
                    {
                        // GetBytes returns the word's two bytes in host order, and Reverse puts
                        // the high byte first on a little-endian host.
                        bytesValue = BitConverter.GetBytes(value[0]);
                        bytesValue = bytesValue.Reverse().ToArray();
                        // Takes the high byte only when the low byte is zero. Otherwise it takes
                        // the low byte. For example, 0x0500 gives 5, and 0x00F6 gives 0xF6, which
                        // is cast to sbyte -10.
                        if (bytesValue[1] == 0)
                        {
                            (cObject as CSByte).TypedValue = unchecked((sbyte)bytesValue[0]);
                        }
                        else
                        {
                            (cObject as CSByte).TypedValue = unchecked((sbyte)bytesValue[1]);
                        }
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Signed Byte' is 1 and configured length is {0}.", len));
                    }
                    break;
                case DataType.UnsignedByte:
                    cObject = new CByte();
                    if (len == 1)
                    {
                        bytesValue = BitConverter.GetBytes(value[0]);
                        bytesValue = bytesValue.Reverse().ToArray();
                        // Same byte choice as the signed case but without a sign: 0x00F6 gives 246
                        // and 0x0500 gives 5.
                        if (bytesValue[1] == 0)
                        {
                            (cObject as CByte).TypedValue = Convert.ToByte(bytesValue[0]);
                        }
                        else
                        {
                            (cObject as CByte).TypedValue = Convert.ToByte(bytesValue[1]);
                        }
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Unsigned Byte' is 1 and configured length is {0}.", len));
                    }
                    break;
                case DataType.SignedShort:
                    if (len == 1)
                    {
                        cObject = new CShort();
                        // The word-to-short conversion happens in OneWordGenericModBusValue; this
                        // code only checks that exactly one register was read.
                        OneWordGenericModBusValue value1 = new OneWordGenericModBusValue(value[0]);
                        (cObject as CShort).TypedValue = value1.IntValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Signed Short' is 1 and configured length is {0}.", len));
                    }
                    break;
                case DataType.UnsignedShort:
                    if (len == 1)
                    {
                        cObject = new CUShort();
                        OneWordGenericModBusValue value1 = new OneWordGenericModBusValue(value[0]);
                        (cObject as CUShort).TypedValue = value1.UIntValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Unsigned Short' is 1 and configured length is {0}.", len));
                    }
                    break;
                // One short per register with no length check, so the array has exactly len
                // entries.
                case DataType.ShortArray:
                    cObject = new CShortArray();
                    (cObject as CShortArray).TypedValue = new short[len];
                    for (int i = 0; i < len; i++)
                    {
                        OneWordGenericModBusValue value1 = new OneWordGenericModBusValue(value[i]);
                        (cObject as CShortArray).TypedValue[i] = value1.IntValue;
                    }
                    break;
                case DataType.SignedInt:
                    if (len == 2)
                    {
                        cObject = new CInt();
                        TwoWordsGenericModBusValue _result = new TwoWordsGenericModBusValue(value[0], value[1]);

                        (cObject as CInt).TypedValue = _result.IntValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Signed Int' is 2 and configured length is {0}.", len));
                    }
                    break;
                case DataType.UnsignedInt:
                    if (len == 2)
                    {
                        cObject = new CUInt();
                        TwoWordsGenericModBusValue _result = new TwoWordsGenericModBusValue(value[0], value[1]);
                        (cObject as CUInt).TypedValue = _result.UIntValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Unsigned Int' is 2 and configured length is {0}.", len));
                    }
                    break;
                case DataType.IntArray:
                    cObject = new CIntArray();
                    (cObject as CIntArray).TypedValue = new int[len / 2];
                    for (int i = 0; i < len / 2; i++)
                    {
                        TwoWordsGenericModBusValue _result = new TwoWordsGenericModBusValue(value[i * 2], value[i * 2 + 1]);
                        (cObject as CIntArray).TypedValue[i] = _result.IntValue;
                    }
                    break;
                case DataType.SignedLong:
                    if (len == 4)
                    {
                        cObject = new CLong();
                        FourWordsGenericModBusValue _result = new FourWordsGenericModBusValue(value[0], value[1], value[2], value[3]);
                        (cObject as CLong).TypedValue = _result.IntValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Signed Long' is 4 and configured length is {0}.", len));
                    }
                    break;
                case DataType.UnsignedLong:
                    if (len == 4)
                    {
                        cObject = new CULong();
                        FourWordsGenericModBusValue _result = new FourWordsGenericModBusValue(value[0], value[1], value[2], value[3]);
                        (cObject as CULong).TypedValue = _result.UIntValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Unsigned Long' is 4 and configured length is {0}.", len));
                    }
                    break;
                case DataType.LongArray:
                    cObject = new CLongArray();
                    (cObject as CLongArray).TypedValue = new long[len / 4];
                    for (int i = 0; i < len / 4; i = i + 1)
                    {
                        int shift = i * 4;
                        FourWordsGenericModBusValue _result = new FourWordsGenericModBusValue(value[shift], value[shift + 1], value[shift + 2], value[shift + 3]);
                        (cObject as CLongArray).TypedValue[i] = _result.IntValue;
                    }
                    break;
                // The register count selects the width: len 1, 2 or 4 is decoded by the one-, two-
                // or four-word helper, each of which returns a double.
                case DataType.Double:
                    cObject = new CDouble();
                    if (len == 1)
                    {
                        OneWordGenericModBusValue _result = new OneWordGenericModBusValue(value[0]);
                        (cObject as CDouble).TypedValue = _result.DoubleValue;
                    }
                    else if (len == 2)
                    {
                        TwoWordsGenericModBusValue _result = new TwoWordsGenericModBusValue(value[0], value[1]);
                        (cObject as CDouble).TypedValue = _result.DoubleValue;
                    }
                    else if (len == 4)
                    {
                        FourWordsGenericModBusValue _result = new FourWordsGenericModBusValue(value[0], value[1], value[2], value[3]);
                        (cObject as CDouble).TypedValue = _result.DoubleValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Double' is 1,2 or 4 and configured length is {0}.", len));
                    }
                    break;
                // The same width choice as Double, limited to one or two registers.
                case DataType.Single:
                    cObject = new CSingle();
                    if (len == 1)
                    {
                        OneWordGenericModBusValue _result = new OneWordGenericModBusValue(value[0]);
                        (cObject as CSingle).TypedValue = _result.SingleValue;
                    }
                    else if (len == 2)
                    {
                        TwoWordsGenericModBusValue _result = new TwoWordsGenericModBusValue(value[0], value[1]);
                        (cObject as CSingle).TypedValue = _result.SingleValue;
                    }
                    else
                    {
                        throw new ParametersException(string.Format("Expected length for 'Single' is 1 or 2 and configured length is {0}.", len));
                    }
                    break;
                case DataType.BitArray:
                    // Unlike the coil path, this gives one 8-bit BitArray per byte, so len
                    // registers produce 2 × len BitArrays.
                    cObject = new CBitArray();
                    (cObject as CBitArray).TypedValue = GetBitsArray(value, len);
                    break;
                // Any type not listed, including Bit, Bool and BoolArray when read from
                // registers, falls back to a raw byte array.
                default:
                    // The raw bytes are returned high byte first per register, so len registers
                    // give 2 × len bytes.
                    cObject = new CByteArray();
                    (cObject as CByteArray).TypedValue = GetBytesArray(value, len);
                    break;
            }
            return cObject;
        }

        /// <summary>
        /// Coil decoding. Bit and Bool use only the first coil, so value must not be empty;
        /// BoolArray and unknown types return the whole array as read, not cut to len.
        /// </summary>
        private CObject ConvertTo(DataType dataType, bool[] value, ushort len)
        {
            CObject bitCObject = null;
            switch (dataType)
            {
                case DataType.Bit:
                    bitCObject = new CBit();
                    (bitCObject as CBit).TypedValue = value[0];
                    break;
                // One single-bit BitArray per coil for the first len coils, so value must hold at
                // least len entries.
                case DataType.BitArray:
                    bitCObject = new CBitArray();
                    (bitCObject as CBitArray).TypedValue = GetBitsArray(value, len);
                    break;
                case DataType.Bool:
                    bitCObject = new CBool();
                    (bitCObject as CBool).TypedValue = value[0];
                    break;
                case DataType.BoolArray:
                default:
                    bitCObject = new CBoolArray();
                    (bitCObject as CBoolArray).TypedValue = value;
                    break;
            }
            return bitCObject;
        }

        /// <summary>
        /// do a query on Modbus to read the data just related to this value
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            // Default result, returned unchanged when Cfg is not a ServiceModBusCfg.
            ICmdResult readResult = new Protocol.CmdResult(s_dev_name, Cfg.ServiceName, ResultStatus.COM_TIMEOUT, string.Format("Unable to read the data for slave {0}", (Protocol as ProtocolGenericModBus).SlaveAddress.ToString()));
            ProtocolGenericModBus protoMB = Protocol as ProtocolGenericModBus;
            CReadModbusGenericParam _params = readParams as CReadModbusGenericParam;
            ServiceModBusCfg cfg = Cfg as ServiceModBusCfg;
            if (cfg != null)
            {
                // When the caller passes CReadModbusGenericParam, its values overwrite the stored
                // service configuration and CfgParams. The change stays in place, so later
                // UpdateServiceValue calls decode with them. Convert.ToByte throws
                // OverflowException for a function code above 255. In the default unchecked
                // context, the UInt16 casts wrap values above 65535, for example 65537 becomes 1.
                if (_params != null)
                {
                    cfg.FunctionCode = Convert.ToByte(_params.FunctionCode);
                    cfg.StartAddress = (UInt16)_params.StartAddress;
                    cfg.Len = (UInt16)_params.Len;
                    CfgParams.Unit = _params.Unit;
                    CfgParams.ServiceLabel = _params.ServiceLabel;
                    CfgParams.DataType = _params.DataType;
                    CfgParams.ServiceType = _params.ServiceType;
                }
                // Passes the possibly updated Cfg and CfgParams together with the original
                // readParams, and returns the protocol's result as is.
                readResult = protoMB.ReadServiceForced(s_dev_name, Cfg, CfgParams, readParams);
            }
            return readResult;
        }

        /// <summary>
        /// Flattens the first len registers into bytes, high byte first on a little-endian host.
        /// For example, [0x1234, 0xABCD] with len 2 gives [0x12, 0x34, 0xAB, 0xCD]. value must hold
        /// at least len words.
        /// </summary>
        public byte[] GetBytesArray(UInt16[] value, UInt16 len = 1)
        {
            System.Collections.Generic.List<byte> globalValues = new System.Collections.Generic.List<byte>();
            for (UInt16 index1 = 0; index1 < len; index1++)
            {
                globalValues.AddRange(BitConverter.GetBytes(value[index1]).Reverse());
            }
            return globalValues.ToArray();
        }
        /// <summary>
        /// Uses the same byte order as GetBytesArray, then wraps each byte in an 8-element BitArray
        /// whose index 0 is that byte's least significant bit. Register 0x0180 gives two BitArrays:
        /// the first has bit 0 set and the second has bit 7 set.
        /// </summary>
        public System.Collections.BitArray[] GetBitsArray(UInt16[] value, UInt16 len = 1)
        {
            System.Collections.Generic.List<byte> globalValues = new System.Collections.Generic.List<byte>();
            System.Collections.Generic.List<System.Collections.BitArray> convertValues = new System.Collections.Generic.List<System.Collections.BitArray>();
            for (UInt16 index1 = 0; index1 < len; index1++)
            {
                globalValues.AddRange(BitConverter.GetBytes(value[index1]).Reverse());
            }
            globalValues.ForEach(byt => convertValues.Add(new System.Collections.BitArray(new byte[] { byt })));
            return convertValues.ToArray();
        }
        /// <summary>
        /// Wraps each of the first len coils in its own one-element BitArray. value must hold at
        /// least len entries.
        /// </summary>
        public System.Collections.BitArray[] GetBitsArray(bool[] value, UInt16 len = 1)
        {
            System.Collections.Generic.List<System.Collections.BitArray> convertValues = new System.Collections.Generic.List<System.Collections.BitArray>();
            for (UInt16 index1 = 0; index1 < len; index1++)
            {
                convertValues.Add(new System.Collections.BitArray(new bool[] { value[index1] }));
            }
            return convertValues.ToArray();
        }
    }

    //-----------------------------------------------------------------------------------------------------
    /// <summary>
    /// a modbus device on Ethernet bus (TCP or RTU)
    /// </summary>
    public class GenericModBusTcpDevice : GenericModbusDevice
    {
        /// <summary>
        /// The driver is taken from the DriverTcpMgr singleton for this Ethernet configuration,
        /// typed as ModBusTcpDriver. If DriverConfig is not a DriverEtherCfg, the cast passes null
        /// to GetDriver.
        /// </summary>
        public GenericModBusTcpDevice(DeviceConfig deviceCfg)
            : base(DriverEther.DriverTcpMgr.Instance.GetDriver(deviceCfg.DriverConfig as DriverEther.DriverEtherCfg, typeof(ModBusTcpDriver)), deviceCfg.ProtoConfig)
        {
        }

        /// <summary>
        /// create an empty device configuration for this device
        /// </summary>
        /// <returns>device el</returns>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            // Reuses the empty configuration of the plain Modbus TCP device.
            return ModBusTcpDevice.GetEmptyDeviceConfig();
        }
    }

    //-----------------------------------------------------------------------------------------------------
    /// <summary>
    /// a modbus RTU device on Ethernet bus (Tcp)
    /// </summary>
    public class GenericModBusRTUTcpDevice : GenericModbusDevice
    {
        /// <summary>
        /// Same as the TCP device, but it asks the manager for a ModBusRTUTcpDriver, for RTU
        /// framing over a TCP link.
        /// </summary>
        public GenericModBusRTUTcpDevice(DeviceConfig deviceCfg)
            : base(DriverEther.DriverTcpMgr.Instance.GetDriver(deviceCfg.DriverConfig as DriverEther.DriverEtherCfg, typeof(ModBusRTUTcpDriver)), deviceCfg.ProtoConfig)
        {
        }

        /// <summary>
        /// create an empty device configuration for this device
        /// </summary>
        /// <returns>device el</returns>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            // Reuses the empty configuration of the Modbus RTU-over-TCP device.
            return ModBusRTUTcpDevice.GetEmptyDeviceConfig();
        }
    }

    //-----------------------------------------------------------------------------------------------------
    /// <summary>
    /// a modbus device on Serial driver (using SerialDriver)
    /// </summary>
    public class GenericModBusSerialDevice : GenericModbusDevice
    {
        /// <summary>
        /// Constructor, construct the device using configuration and make link betewwn driver, protocol and device
        /// </summary>
        /// <param name="deviceCfg"></param>
        public GenericModBusSerialDevice(DeviceConfig deviceCfg)
            : base(DriverSerial.DriverSerialMgr.Instance.GetDriver(deviceCfg.DriverConfig, typeof(ModBusSerialDriver)),
                  deviceCfg.ProtoConfig)
        {
        }

        /// <summary>
        /// create an empty device configuration for this device
        /// </summary>
        /// <returns>device el</returns>
        public static DeviceConfig GetEmptyDeviceConfig()
        {
            DeviceConfig _eltToReturn = new DeviceConfig();
            _eltToReturn.ProtoConfig = new ProtocolModBusCfg();
            _eltToReturn.DriverConfig = new DriverSerial.DriverSerialCfg();
            // The returned configuration is the one ModBusSerialDevice builds.
            return ModBusSerialDevice.GetEmptyDeviceConfig();
        }
    }
}
