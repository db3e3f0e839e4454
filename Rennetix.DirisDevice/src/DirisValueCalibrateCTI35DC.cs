/*
 * Runs a current-transformer calibration on the device over Modbus and reports the device's last
 * calibration time. WriteServiceForced first writes a two-register unlock pair, then writes 0 and
 * then 1 to the calibration register. It then reads two registers at 0x383 and stores their
 * decoded time on the CCalibrateCTValues held as the service value. ReadServiceForced does the
 * same read without calibrating. The calibration register address and a length come from optional
 * attributes of the configuration node, with built-in defaults when the node or an attribute is
 * absent.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services.Events;
using Rennetix.Manager;
using System.Threading;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value class for CT calibration of Diris I35 DC (manage unlock key)
    /// </summary>
    public class DirisValueCalibrateCTI35DC : DeviceValue
    {

        #region Constructors

        private const string XML_ATTR_CTCALIBRATE_ADDRESS = "CtCalibrateWrite";
        private const string XML_ATTR_CTCALIBRATE_LEN = "LenCtCalibrateWrite";
        

        
        /// <summary>
        /// Constructor from configuration node
        /// </summary>
        /// <param name="xml_node_param"> noeud avec attributs du diris </param>
        public DirisValueCalibrateCTI35DC(XElement xml_node_param)
            : base()
        {
            // A null node skips all attribute parsing, so the address stays 0xE400 and the length
            // stays 1.
            if (xml_node_param != null)
            {
                XAttribute attrByaddress = xml_node_param.Attribute(XML_ATTR_CTCALIBRATE_ADDRESS);
                if (attrByaddress != null)
                {
                    // Values are parsed as decimal. If parsing fails, the field keeps its default.
                    ushort parsedAddress;
                    // The attribute is parsed as decimal, so "58368" is accepted but "0xE400"
                    // fails; because the result goes through a temporary, a failure leaves the
                    // default address in place.
                    if (ushort.TryParse(attrByaddress.Value, out parsedAddress))
                    {
                        m_ctCalibrate_Address = parsedAddress;
                    }
                }
                else
                {
                }

                attrByaddress = xml_node_param.Attribute(XML_ATTR_CTCALIBRATE_LEN);
                if (attrByaddress != null)
                {
                    // Unlike the address, the field itself is the out target, so a failed parse
                    // leaves the length at 0 rather than its default of 1.
                    if (!ushort.TryParse(attrByaddress.Value, out m_ctCalibrate_Len))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }

            // WriteServiceForced and ReadServiceForced cast the service value to
            // CCalibrateCTValues, so that type has to be created here.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CCalibrateCTValues();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueCalibrateCTI35DC()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CCalibrateCTValues();
        }
        #endregion

        #region Constants
        protected const ushort UNLOCK_REGISTER_VAL = 0x1AA9;
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;
        protected const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;
        #endregion

        #region Attributes
        /// <summary>
        /// Default calibration register, replaced only by a successfully parsed CtCalibrateWrite
        /// attribute.
        /// </summary>
        private ushort m_ctCalibrate_Address = 0xE400;
        private ushort m_ctCalibrate_Len = 1;
        /// <summary>
        /// Fallback assigned to the out date in GetDateTimeAndPtrInfo before the registers are
        /// decoded.
        /// </summary>
        public static DateTime DEFAULTDATETIME = new DateTime(1,1,1);
        #endregion

        #region Methods

        /// <summary>
        /// Update service value
        /// </summary>
        /// <param name="cacheParam">Cache parameters</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Get combination value of registers 
        /// </summary>
        /// <param name="writeValue">Services to reset</param>
        /// <returns>Value to write</returns>
        protected ushort[] GetCombinationRegisterValue(CCalibrateCTValues writeValue)
        {
            ushort[] ret = new ushort[1];
            // Convert.ToUInt16 on an object succeeds only if the value is convertible; the result
            // fills a one-register array.
            ret[0] = Convert.ToUInt16(writeValue);
            return ret;
        }

        /// <summary>
        /// Default write of the calibrate value service (write always in device)
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service to write</param>
        /// <param name="value">value to write</param>
        /// <param name="protocol">working protocol ModBus</param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] regsValue;

            ProtocolModBus.ProtocolModBus protocolDevice = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceCfgDevice = service as ServiceModBusCfg;

            CCalibrateCTValues calibrateValue = value as CCalibrateCTValues;

            // Calibration is attempted only when the value is a CCalibrateCTValues whose
            // CanExecuteCalibration is true; any other case returns a result with code -2.
            if (calibrateValue != null && calibrateValue.CanExecuteCalibration)
            {
                // The unlock must succeed before any calibration write; if it fails, its result is
                // returned and no date is read.
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);

                if (cmdResult != null && cmdResult.Success)
                {
                    regsValue = new ushort[1];
                    regsValue[0] = 0;

                    // The same register is written 0 and then 1, in that order; the second write
                    // happens only when the first succeeded, and its result becomes the returned
                    // one.
                    cmdResult = protocolDevice.Write(s_dev_name, serviceCfgDevice, m_ctCalibrate_Address, regsValue);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        regsValue = new ushort[1];
                        regsValue[0] = 1;
                        cmdResult = protocolDevice.Write(s_dev_name, serviceCfgDevice, m_ctCalibrate_Address, regsValue);

                    }
                    // The date is read whenever the unlock succeeded, even if a calibration write
                    // failed, so LastCalibrationDate can be refreshed without a new calibration.
                    ushort[] dateRegs = protocolDevice.ReadOperation(0x383, 0x2);
                    calibrateValue.LastCalibrationDate = GetDateTime(dateRegs);
                    
                }

            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, serviceCfgDevice.ServiceName, -2);
            }
            // Every path, including the rejected one, waits two seconds before returning.
            Thread.Sleep(2000);

            return (cmdResult);
        }

        /// <summary>
        /// Unlock the register in writing process
        /// </summary>
        /// <returns></returns>
        private ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;

            ushort[] regsValue = new ushort[2];
            // Two registers are written starting at 0xE300: the unlock value, then 0.
            regsValue[0] = UNLOCK_REGISTER_VAL;
            regsValue[1] = 0;

            cmdResult = protocolModBus.Write(s_dev_name, serviceModBus, UNLOCK_REGISTER_ADDRESS, regsValue);

            return cmdResult;
        }

        /// <summary>
        /// Read the services in device
        /// </summary>
        /// <param name="s_dev_name">Device name</param>
        /// <param name="param">Caching param</param>
        /// <returns>Result of command</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ushort[] regResult;
            ICmdResult cmdResult;

            ProtocolModBus.ProtocolModBus protocolDevice = Protocol as ProtocolModBus.ProtocolModBus;

            // These two registers hold the seconds count that GetDateTime decodes.
            regResult = protocolDevice.ReadOperation(0x383, 0x2);

            CCalibrateCTValues calibrateValue = (m_serviceValue as CCalibrateCTValues);
            calibrateValue.LastCalibrationDate= GetDateTime(regResult);
            
            // The cache receives a one-register zero array rather than the date; the date is
            // carried only on the service value returned in the OK result.
            regResult = new ushort[1];

            // The cache entry is keyed by the full name of the first configured service type.
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.ServiceTypeList[0].FullName, regResult);
            cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

            return cmdResult;
        }



        /// <summary>
        /// get LastCalibrationDate In string Format
        /// </summary>
        /// <param name="regs"> DateTime in ushort valeur</param>
        private String GetDateTime(ushort[] regs)
        {
            int numPtr;
            // The two registers are combined into one number and truncated to int; the hex
            // formatting and parsing that follow give back the same int.
            numPtr = (int)(new TwoWordsModBusValue(regs[0], regs[1])).DoubleValue;
            string hex = numPtr.ToString("X");
            int value = Int32.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            DateTime baseDate = new DateTime(2000, 1, 1);
            // The number counts seconds after midnight on the base day, so 86400 gives the
            // following day at midnight; the text uses the current culture's format.
            return baseDate.AddSeconds(value).ToString();
        }


        /// <summary>
        /// Get currentpointer for historic variables
        /// </summary> 
        private DateTime GetDateTimeAndPtrInfo(ushort []dateTimeInfo, out ushort currPointer, out DateTime currDateTime)
        {
            currPointer = 0;
            currDateTime = DEFAULTDATETIME;
            // Word 0 is the pointer; word 1 holds month in its high byte and day in its low byte,
            // word 2 hour high and minute low, and word 3 the year offset in its low byte, so at
            // least four words are required.
            currPointer = dateTimeInfo[0];
            ushort min, hour, day, month, year;
            // For example, word 1 = 0x0C1F gives month 12 and day 31.
            month = (byte)(dateTimeInfo[1] >> 8); day = (byte) dateTimeInfo[1]; 
            hour = (byte)(dateTimeInfo[2]>>8); min = (byte)dateTimeInfo[2];
            year = (byte) dateTimeInfo[3];
            // Seconds are always 0, and a month or day of 0 makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            currDateTime = new DateTime( year + 2000, month, day, hour, min, 0);
            return currDateTime;
        }
    
        #endregion
    }
}
