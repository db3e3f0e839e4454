/*
 * Reads and writes RCM settings of an A80 device as fixed blocks of Modbus registers whose start
 * and length come from the XML node's Address and Length attributes. The abstract base parses
 * those attributes and offers SaveRegister, which writes one word to SAVE_REGISTER_ADDRESS, and
 * GetRCMModuleType, which scans the option registers. Each concrete class maps its block word by
 * word into its section object on read. On write it packs the section into a buffer, writes it at
 * m_Address and, only if that write returns CmdResultOK, calls SaveRegister, whose failure then
 * replaces the write result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using System.Resources;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueA80Configuration : DeviceValue
    {
        #region protected variable
        protected const ushort SAVE_REGISTER_ADDRESS = 0XE200;
        protected const string XML_ATTR_ADDRESS = "Address";
        protected const string XML_ATTR_LENGTH = "Length";
        /// <summary>
        /// Start register and word count of the block; each stays 0 when its attribute is missing
        /// or is not a valid ushort.
        /// </summary>
        protected ushort m_Address;
        protected ushort m_Length;
        #endregion
        #region private variable
        /// <summary>
        /// Block of four option registers that GetRCMModuleType scans for an RCM module code.
        /// </summary>
        public const int OPTIONS_START_ADDRESS = 258;
        public const int OPTIONS_REGISTERS_LENGTH = 4;
         public const int RCM_MODULE_OPTION1 = 0x66;
         public const int RCM_MODULE_OPTION2 = 0x68;
        #endregion

        #region Constructor
        public DirisValueA80Configuration(XElement xml_node_param)
        {
            ushort addressOut;
            ushort LengthOut;
            if (null != xml_node_param)
            {
                // Example: Address="4096" and Length="8" give m_Address 4096 and m_Length 8, while
                // a value such as "-1" or "70000" fails TryParse and the field keeps its default
                // of 0.
                XAttribute address = xml_node_param.Attribute(XML_ATTR_ADDRESS);
                if (null != address)
                {
                    if (!ushort.TryParse(address.Value, out addressOut))
                    {

                    }
                    else
                        m_Address = addressOut;
                }
                else
                {
                }
                address = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (null != address)
                {
                    if (!ushort.TryParse(address.Value, out LengthOut))
                    {
                    }
                    else
                        m_Length = LengthOut;
                }
                else
                {
                }
            }
            else
            {

            }
        }
        #endregion
        #region protected method
        /// <summary>
        /// Writes the single word 0xa1 to SAVE_REGISTER_ADDRESS and returns that write's result;
        /// protocol and service must be the Modbus types, since both casts throw otherwise.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)protocol;
            ServiceModBusCfg modBusCfg = (ServiceModBusCfg)service;
            result = modbus.Write(s_dev_name, modBusCfg, SAVE_REGISTER_ADDRESS, new ushort[] { 0xa1 });
            return result;
        }
         /// <summary>
         /// Returns the first of the four option registers equal to RCM_MODULE_OPTION1 or
         /// RCM_MODULE_OPTION2, or 0 when none matches or the read returns null; for example
         /// registers {0x70, 0x68, 0, 0} give 0x68.
         /// </summary>
         protected int GetRCMModuleType(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] values = null;
            int moduleType = 0;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)protocol;
            values = modbus.ReadOperation((ushort)OPTIONS_START_ADDRESS, (ushort)OPTIONS_REGISTERS_LENGTH);
            if (null != values)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    if (values[i] == RCM_MODULE_OPTION1 || values[i] == RCM_MODULE_OPTION2)
                    {
                        moduleType = values[i];
                        break;
                    }
                }
            }
            return moduleType;
        }
        #endregion
    }
    /// <summary>
    /// Maps eight consecutive registers at m_Address in this order: stream period, triggering
    /// event, trigger synchronization, validation type, sensor configuration, the Idn and Ipe alarm
    /// delays, and Ipe measure activation.
    /// </summary>
    public class DirisValueA80RCMGeneralSettings : DirisValueA80Configuration
    {
        #region Constructors
        public DirisValueA80RCMGeneralSettings(XElement xml_node_param1)
            : base(xml_node_param1)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentRCMGeneralSettingsA80();
        }
        #endregion
        #region Public Methods
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] values = null;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)base.Protocol;
            CSectionContentRCMGeneralSettingsA80 generalSettingsConfig = (CSectionContentRCMGeneralSettingsA80)this.m_serviceValue;
            // The reply must hold at least eight words because words 0 to 7 are read; a null reply
            // yields the -4 result and leaves the section untouched.
            values = modbus.ReadOperation(this.m_Address, this.m_Length);
            if (null != values)
            {
                generalSettingsConfig.LongCurvesStreamPeriod = (RCMAverageRMSCurvesStreamPeriod)values[0];
                generalSettingsConfig.LongCurvesTriggeringEvent = (RCMAverageRMSCurvesTriggeringEvent)values[1];
                generalSettingsConfig.TriggerSynchronization = (RCMTriggerSynchronization)values[2];
                generalSettingsConfig.ValidationType = (RCMValidationType)values[3];
                generalSettingsConfig.SensorConfiguration = (RCMSensorConfiguration)values[4];
                // Delays are stored in thousandths, so register 2500 becomes 2.5.
                generalSettingsConfig.DelayOnIdnAlarmStart = values[5]/1000.0;
                generalSettingsConfig.DelayOnIpeAlarmStart = values[6]/1000.0;
                generalSettingsConfig.IpeMeasureActivation = (RCMIpeMeasureActivation)values[7];
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)protocol;
            ServiceModBusCfg modBusCfg = (ServiceModBusCfg)service;

            // A value of any other type gives the -2 result without any register being written.
            CSectionContentRCMGeneralSettingsA80 generalSettigs = value as CSectionContentRCMGeneralSettingsA80;
            if (null != generalSettigs)
            {
                // Words are packed in the same order ReadServiceForced unpacks them, so settings
                // that are read and then written back keep their register positions.
                ushort[] dataToWrite = new ushort[8];
                dataToWrite[0] = (ushort)generalSettigs.LongCurvesStreamPeriod;
                dataToWrite[1] = (ushort)generalSettigs.LongCurvesTriggeringEvent;
                dataToWrite[2] = (ushort)generalSettigs.TriggerSynchronization;
                dataToWrite[3] = (ushort)generalSettigs.ValidationType;
                dataToWrite[4] = (ushort)generalSettigs.SensorConfiguration;
                // Delays are converted back to thousandths and truncated: 2.5 becomes 2500 and
                // 1.2345 becomes 1234.
                dataToWrite[5] = (ushort)(generalSettigs.DelayOnIdnAlarmStart * 1000.0);
                dataToWrite[6] = (ushort)(generalSettigs.DelayOnIpeAlarmStart * 1000.0);
                dataToWrite[7] = (ushort)generalSettigs.IpeMeasureActivation;
                result = modbus.Write(s_dev_name, modBusCfg, this.m_Address, dataToWrite);
                // The save runs only after a successful write; if it fails, its result replaces
                // the write's OK result, otherwise the write result is returned.
                if (result is CmdResultOK)
                {
                    ICmdResult saveResult = SaveRegister(s_dev_name, service, value, protocol);
                    if (!(saveResult is CmdResultOK))
                        result = saveResult;
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }
        #endregion
    }
    /// <summary>
    /// Maps a 20-word block: number of points, hysteresis, then six curve points of three words
    /// each.
    /// </summary>
    public class DirisValueA80RCMTrippingCurve : DirisValueA80Configuration
    {
        #region Constructors
        public DirisValueA80RCMTrippingCurve(XElement xml_node_param1)
            : base(xml_node_param1)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentRCMTrippingCurveA80();
        }
        #endregion
        #region Public Methods
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] values = null;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)base.Protocol;
            CSectionContentRCMTrippingCurveA80 trippingCurveConfig = (CSectionContentRCMTrippingCurveA80)this.m_serviceValue;
            // A new empty list is assigned before the read, so after a null reply CurvePoints is
            // empty.
            trippingCurveConfig.CurvePoints = new List<CRCMTrippingCurvePointA80>();
            CRCMTrippingCurvePointA80 tcPoint;
            values = modbus.ReadOperation(this.m_Address, this.m_Length);
            if (null != values)
            {
                trippingCurveConfig.NumberOfPoints = (int)values[0];
                trippingCurveConfig.TrippingCurveHysteresis = (int)values[1];
                // Always builds six points from the groups at offsets 2, 5, 8, 11, 14 and 17,
                // whatever NumberOfPoints says, so the reply must hold at least 20 words; each
                // group is two words of system current followed by one word of leakage current.
                for (int i = 2; i < 20; i += 3)
                {
                    tcPoint = new CRCMTrippingCurvePointA80();
                    // The two words are combined into one 32-bit value, and the uint cast drops
                    // any fractional part before the value is stored as a double.
                    tcPoint.SystemCurrent = (double)(uint)new TwoWordsModBusValue(values[i], values[i + 1]).DoubleValue;
                    tcPoint.LeakageCurrent = (int)values[i+2];
                    trippingCurveConfig.CurvePoints.Add(tcPoint); 
                }
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data", new object[0]));
            }
            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus modbus = (ProtocolModBus.ProtocolModBus)protocol;
            ServiceModBusCfg modBusCfg = (ServiceModBusCfg)service;
            CSectionContentRCMTrippingCurveA80 tcConfig = value as CSectionContentRCMTrippingCurveA80;
            if (null != tcConfig)
            {
                ushort[] twoWordValue;
                // Uses the same 20-word layout as ReadServiceForced: words 0 and 1, then three
                // words per point; slots after the last given point stay 0, and the buffer has
                // room for six points.
                ushort[] dataToWrite = new ushort[20];
                int arrayIndex = 0;
                dataToWrite[0] = (ushort)tcConfig.NumberOfPoints;
                dataToWrite[1] = (ushort)tcConfig.TrippingCurveHysteresis;
                foreach (CRCMTrippingCurvePointA80 curvePoint in tcConfig.CurvePoints)
                {
                    // SystemCurrent is truncated to uint and split high word first into the
                    // point's first two words.
                    twoWordValue = GetWordsFromTwoWordsValue((uint)curvePoint.SystemCurrent);
                    dataToWrite[2 + arrayIndex * 3] = twoWordValue[0];
                    dataToWrite[3 + arrayIndex * 3] = twoWordValue[1];
                    dataToWrite[4 + arrayIndex * 3] = (ushort)curvePoint.LeakageCurrent;
                    arrayIndex++;
                }
                result = modbus.Write(s_dev_name, modBusCfg, this.m_Address, dataToWrite);
                if (result is CmdResultOK)
                {
                    ICmdResult saveResult = SaveRegister(s_dev_name, service, value, protocol);
                    if (!(saveResult is CmdResultOK))
                        result = saveResult;
                }

            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Splits a 32-bit value high word first: 70000 (0x00011170) gives {1, 4464}.
        /// </summary>
        private ushort[] GetWordsFromTwoWordsValue(uint data)
        {
            ushort[] value = new ushort[2];
            value[0] = (ushort)(data >> 16);
            value[1] = (ushort)(data);
            return value;
        }
        #endregion
    }
}
