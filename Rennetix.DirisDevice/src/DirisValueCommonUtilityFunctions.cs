using System;
using System.Linq;
using Rennetix.Protocol;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using log4net;
using System.Text;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Utility class for all the conversions and common functions
    /// </summary>
    public static class DirisValueCommonUtilityFunctions
    {
        #region Declarations
        /// <summary>
        /// The log
        /// </summary>
        private static ILog m_log = LogManager.GetLogger(typeof(DirisValueCommonUtilityFunctions));
        
        /// <summary>
        /// Jbus versionn in address
        /// </summary>
        private const int JBUS_VERSION_ADDRESS = 50006;

        /// <summary>
        /// The unlock register address
        /// </summary>
        public const ushort UNLOCK_REGISTER_ADDRESS = 58112;

        /// <summary>
        /// The save register address
        /// </summary>
        public const ushort SAVE_REGISTER_ADDRESS = 57856;

        /// <summary>
        /// The save value
        /// </summary>
        public const ushort SAVE_VALUE = 161;
        #endregion

        #region Private Methods
        #region Conversions
        /// <summary>
        /// Gets the words from two words value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static ushort[] GetWordsFromTwoWordsValue(int data)
        {
            // Splits a 32-bit value into two Modbus words, high word first. For example,
            // 0x12345678 gives { 0x1234, 0x5678 } and -1 gives { 0xFFFF, 0xFFFF }.
            ushort[] tWordArrayToReturn = new ushort[2];

            if (data < 0)
            {
                // Casting to uint keeps the two's-complement bit pattern, so a negative input
                // still yields its raw high and low words.
                uint value = (uint)data;
                tWordArrayToReturn[0] = (ushort)(value >> 16); // highest word
                tWordArrayToReturn[1] = (ushort)value; // lowest word
            }
            else
            {
                tWordArrayToReturn[0] = (ushort)(data >> 16); // highest word
                tWordArrayToReturn[1] = (ushort)data; // lowest word
            }

            return tWordArrayToReturn;
        }

        /// <summary>
        /// Gets the five words value from string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static ushort[] GetFiveWordsValueFromString(string data)
        {
            // Packs at most the first 10 UTF-8 bytes into five words, low byte first in each word.
            // "AB" gives 0x4241 followed by four zero words. Any extra bytes are dropped, and a
            // multi-byte character can be cut in half.
            ushort[] tWordArrayToReturn = new ushort[5];
            int tCount = 0;
            UTF8Encoding tUTF8 = new UTF8Encoding();
            var tByteArray = tUTF8.GetBytes(data);
            for (int i = 0; i < 5; i++)
            {
                ushort tValue = 0;

                // When a word would get only one byte, that byte goes in the low half and the high
                // half stays zero, which acts as the terminator on the read side.
                if (tByteArray.Length > i * 2 + 1)
                    tValue = (ushort)(tByteArray[i * 2] + (tByteArray[i * 2 + 1] << 8));
                else if (tByteArray.Length > i * 2)
                    tValue = (ushort)(tByteArray[i * 2]);

                tWordArrayToReturn[tCount++] = tValue;
            }

            return tWordArrayToReturn;
        }

        /// <summary>
        /// Gets the string from five words value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static string GetStringFromFiveWordsValue(ushort[] data)
        {
            // Reverses GetFiveWordsValueFromString by reading the low byte of each word before its
            // high byte. Each byte is treated as one character, so only single-byte text
            // round-trips exactly.
            string tStreamOut = string.Empty;
            for (int i = 0; i <= data.Count() - 1; i++)
            {
                // A zero word ends the string, and any words after it are ignored.
                if (data[i] == 0)
                    break;
                // Zero bytes inside a nonzero word are skipped rather than ending the string.
                if ((byte)(data[i] & 0XFF) != 0)
                    tStreamOut += Convert.ToChar((byte)(data[i] & 0XFF)).ToString();
                if ((byte)(data[i] >> 8) != 0)
                    tStreamOut += Convert.ToChar((byte)(data[i] >> 8)).ToString();
            }
            return tStreamOut;
        }

        /// <summary>
        /// Gets the string from words reverse value.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static string GetStringFromWordsReverseValue(this ushort[] data)
        {
            // Decodes words as big-endian byte pairs (high byte, then low byte), decodes the bytes
            // as UTF-8 and strips every NUL. Any exception is logged and yields an empty string.
            string tString = string.Empty;
            try
            {
                int tLocation = 0;
                //To convert from words to bytes - word order is reverse order
                byte[] tByteArray = new byte[data.Count() * 2];

                for (int i = 0; i <= data.Count() - 1; i++)
                {
                    tByteArray[i * 2] = (byte)(data[i] >> 8);    //MSB first
                    tByteArray[i * 2 + 1] = (byte)(data[i] & 0XFF);   //LSB next

                    // tLocation records where the first zero byte sits, but nothing reads it
                    // afterwards. The result comes only from the NUL stripping below.
                    if (tByteArray[i * 2] == 0 && tLocation == 0)
                        tLocation = i * 2;
                    if (tByteArray[i * 2 + 1] == 0 && tLocation == 0)
                        tLocation = i * 2 + 1;
                }
                UTF8Encoding tUTF8 = new UTF8Encoding();
                // Removing every NUL instead of cutting at the first one means text after a zero
                // byte is kept and joined on.
                tString = tUTF8.GetString(tByteArray).Replace("\0", string.Empty);
            }
            catch (Exception e)
            {
                m_log.Error("Unable to get the string from data", e);
            }
            return tString;
        }


        /// <summary>
        /// Parses a register address written in decimal, else in hex (optionally 0x-prefixed);
        /// false when it is neither.
        /// </summary>
        public static bool TryParseAddress(string text, out ushort address)
        {
            if (ushort.TryParse(text, out address))
                return true;
            string hexValue = text.Trim();
            if (hexValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) hexValue = hexValue.Substring(2);
            return ushort.TryParse(hexValue, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out address);
        }

        /// <summary>
        /// Gets the hexadecimal string from two words value.
        /// </summary>
        public static string GetStringFromHexValue(ushort[] data)
        {
            // Formats two words as "0x" plus 8 lowercase hex digits, zero-padded on the left. {
            // 0x0001, 0x00AB } gives "0x000100ab". The array needs at least two elements.
            string tBinaryString = Convert.ToString((data[0] << 16) + data[1], 16);

            string tStrHold = "0x";

            for (int i = tBinaryString.Length; i < 8; i++)
            {
                tStrHold += "0";
            }
            tStrHold += tBinaryString;
            return tStrHold;
        }


        /// <summary>
        /// Parses hex text that starts with a two-character prefix such as "0x" and returns the
        /// high word, then the low word. A value over 32 bits or a string shorter than two
        /// characters throws.
        /// </summary>
        public static ushort[] GetHexFromStringValue(string data)
        {
            ushort[] tWordArrayToReturn = new ushort[2];

            uint tVal = Convert.ToUInt32(data.Substring(2), 16);

            tWordArrayToReturn[0] = (ushort)(tVal >> 16);
            tWordArrayToReturn[1] = (ushort)(tVal & 0x0000FFFF);
            return tWordArrayToReturn;
        }

        /// <summary>
        /// Gets the words reverse value from string.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public static ushort[] GetWordsReverseValueFromString(this string data, int size)
        {
            // Encodes text as UTF-8 with two bytes per word, the first byte in the high half.
            // "ABC" with size 2 gives { 0x4142, 0x4300 }. The result is always size words long;
            // bytes beyond size*2 are dropped and unused words stay zero.
            ushort[] tWordArrayToReturn = new ushort[size];
            int tCount = 0;
            UTF8Encoding tUTF8 = new UTF8Encoding();
            if (!string.IsNullOrEmpty(data))
            {
                var tByteArray = tUTF8.GetBytes(data);
                ////To convert from bytes to words - word order is reverse order
                for (int i = 0; i < size; i++)
                {
                    ushort tValue = 0;

                    if (tByteArray.Length > i * 2 + 1)
                        tValue = (ushort)((tByteArray[i * 2] << 8) | tByteArray[i * 2 + 1]);
                    else if (tByteArray.Length > i * 2)
                        tValue = (ushort)((tByteArray[i * 2] << 8));

                    tWordArrayToReturn[tCount++] = tValue;
                }
            }

            else
            {
                // A null or empty string returns all-zero words and logs an error.
                m_log.Error("Unable to get the value from null string");
            }
            return tWordArrayToReturn;
        }

        /// <summary>
        /// Gets the signed value from four words.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static Int64 GetSignedValueFromFourWords(ushort[] data)
        {
            // Joins four words, most significant first, into 64 bits. The shifts on Int64 wrap, so
            // a top word of 0x8000 or more gives a negative result. The array needs at least four
            // elements.
            return (((Int64)data[0]) << 48) + (((Int64)data[1]) << 32) + (((Int64)data[2]) << 16) + data[3];
        }


        /// <summary>
        /// Gets the four words from signed value.
        /// </summary>
        /// <param name="val">The val.</param>
        /// <returns></returns>
        public static ushort[] GetFourWordsFromSignedValue(Int64 val)
        {
            // Reverses GetSignedValueFromFourWords by splitting into four words, most significant
            // first. A negative value keeps its two's-complement bits.
            ushort[] tWordArrayToReturn = new ushort[4];

            Int64 tVal = Convert.ToInt64(val);
            tWordArrayToReturn[0] = (ushort)(tVal >> 48); // highest word
            tWordArrayToReturn[1] = (ushort)((tVal & 0xffff00000000) >> 32); // highest+1 word
            tWordArrayToReturn[2] = (ushort)((tVal & 0xffff0000) >> 16); // highest+2 word
            tWordArrayToReturn[3] = (ushort)(tVal & 0xffff); // lowest word
            return tWordArrayToReturn;
        }

        /// <summary>
        /// Gets the two words from ip addres string.
        /// </summary>
        /// <param name="ipValue">The ip value.</param>
        /// <returns></returns>
        public static ushort[] GetTwoWordsFromIPAddresString(string ipValue)
        {
            string[] tSplit = ipValue.Split('.');
            ushort[] tWordArrayToReturn = new ushort[2];

            tWordArrayToReturn[0] = (ushort)((Convert.ToUInt16(tSplit[0]) << 8) | Convert.ToUInt16(tSplit[1]));
            tWordArrayToReturn[1] = (ushort)((Convert.ToUInt16(tSplit[2]) << 8) | Convert.ToUInt16(tSplit[3]));

            return tWordArrayToReturn;
        }

        /// <summary>
        /// Gets the ip addres string from two words.
        /// </summary>
        /// <param name="value1">The value1.</param>
        /// <param name="value2">The value2.</param>
        /// <returns></returns>
        public static string GetIPAddresStringFromTwoWords(ushort value1, ushort value2)
        {
            // The high byte of each word is printed first, matching GetTwoWordsFromIPAddresString.
            return (value1 >> 8) + "." + (byte)value1 + "." + (value2 >> 8) + "." + (byte)value2;
        }
        #endregion
        #region CommonIO

        /// <summary>
        /// Gets the option modules connected on NM.
        /// </summary>
        /// <param name="Cfg">The Configuration.</param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static OptionModuleType[] GetOptionModulesConnectedOnNM(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // Reads four registers, one per option-module slot. If the read returns null, every
            // slot keeps the enum's default value.
            ushort mRegAddress = 49936;
            ushort mRegLength = 4;
            ushort[] mRegValues = null;
            OptionModuleType[] mModule = new OptionModuleType[mRegLength];

            ProtocolModBus.ProtocolModBus mProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            mRegValues = mProtocolModBus.ReadOperation(mRegAddress, mRegLength, null);


            if (mRegValues != null)
            {
                {
                    for (int i = 0; i < mRegLength; i++)
                    {
                        // Raw codes 4 and above all map to NDEF.
                        switch (mRegValues[i])
                        {
                            case 0:
                                mModule[i] = OptionModuleType.NONE;
                                break;
                            case 1:
                                mModule[i] = OptionModuleType.IO10;
                                break;
                            case 2:
                                mModule[i] = OptionModuleType.IO20;
                                break;
                            case 3:
                                mModule[i] = OptionModuleType.DO30;
                                break;
                            case 4:
                                mModule[i] = OptionModuleType.NDEF;
                                break;
                            default:
                                mModule[i] = OptionModuleType.NDEF;
                                break;
                        }
                    }
                }
            }

            return mModule;
        }


        /// <summary>
        /// This operation is used to unlock the registers before write on device
        /// </summary>
        /// <param name="s_dev_name">The device name.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns></returns>
        public static ICmdResult UnlockRegister(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Writes the unlock code followed by a zero word to the unlock register. This must
            // come before any configuration write, and SaveRegister must come after it. The value
            // parameter is not used.
            ICmdResult mCmdResult = null;
            ProtocolModBus.ProtocolModBus mProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            ServiceModBusCfg m_service_cfg = service as ServiceModBusCfg;
            const int CONSTANT_UNLOCK_REGISTER = 6825;
            ushort[] tData = new ushort[2];
            tData[0] = CONSTANT_UNLOCK_REGISTER;
            tData[1] = 0;
            mCmdResult = mProtocolModBus.Write(s_dev_name, m_service_cfg, DirisValueCommonUtilityFunctions.UNLOCK_REGISTER_ADDRESS, tData);
            return mCmdResult;
        }

        /// <summary>
        /// This operation is used to save the registers after write on device
        /// </summary>
        /// <param name="s_dev_name">The device name.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns></returns>
        public static ICmdResult SaveRegister(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Writes SAVE_VALUE to the save register to store the changes already written. The
            // value parameter is not used.
            ICmdResult mCmdResult = null;
            ProtocolModBus.ProtocolModBus mProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;

            ServiceModBusCfg m_service_cfg = service as ServiceModBusCfg;
            

            ushort[] tData = new ushort[1];
            tData[0] = SAVE_VALUE;
            mCmdResult = mProtocolModBus.Write(s_dev_name, m_service_cfg, SAVE_REGISTER_ADDRESS, tData);
            return mCmdResult;
        }

        #endregion

        #region Device Subtypes

        /// <summary>
        /// Gets the device sub type from device type.
        /// </summary>
        /// <param name="deviceId">The Device Id.</param>
        /// <returns></returns>
        public static string GetRASDeviceTypeFromDeviceId(int deviceId)
        {
            // Maps a numeric device id to its model name. An unknown id returns an empty string,
            // so callers should treat empty as "not recognised". Several ids share one name, for
            // example 7 and 8, or 4100 and 4101.
            string ret = string.Empty;

            switch (deviceId)
            {
                case 5:
                    ret = "A10";
                    break;
                case 7:
                case 8:
                    ret = "A17";
                    break;
                case 10:
                    ret = "A20v3";
                    break;
                case 12:
                    ret = "A40v3";
                    break;
                case 15:
                    ret = "A60";
                    break;
                case 18:
                    ret = "A80";
                    break;
                case 30:
                case 31:
                    ret = "A17IN";
                    break;
                case 91:
                case 92:
                    ret = "E0304";
                    break;
                case 93:
                case 94:
                    ret = "E1314";
                    break;
                case 95:
                case 96:
                    ret = "E2324";
                    break;
                case 100:
                    ret = "E53";
                    break;
                case 132:
                    ret = "E33";
                    break;
                case 133:
                    ret = "E34";
                    break;
                case 134:
                    ret = "E43";
                    break;
                case 135:
                    ret = "E44";
                    break;
                case 136:
                    ret = "E63";
                    break;
                case 137:
                    ret = "ECI2";
                    break;
                case 138:
                    ret = "ECI3";
                    break;
                case 141:
                    ret = "E43R";
                    break;
                case 142:
                    ret = "E44R";
                    break;
                case 143:
                    ret = "A14";
                    break;
                case 1000:
                    ret = "ATySpM";
                    break;
                case 2300:
                    ret = "ATySP";
                    break;
                case 4000:
                case 4001:
                    ret = "G50";
                    break;

                case 44:
                    ret = "A-40Profibus";   // A-40 Profibus
                    break;
                case 42:
                    ret = "A-40";           // RES485
                    break;
                case 43:
                    ret = "A-40Ethernet";   // A-40 Ethernet
                    break;
                case 45:
                    ret = "A-30";
                    break;
                case 46:
                    ret = "A-20";
                    break;
                case 47:
                    ret = "A-10";
                    break;

                case 164:
                    ret = "S-130";          // S-130
                    break;
                case 165:
                    ret = "S-135";          // S-135
                    break;
                case 166:
                    ret = "S-Datacenter";   // S-Datacenter
                    break;

                case 511:
                    ret = "ResysAFD";        // Resys AFD
                    break;

                case 4100:  
                case 4101:
                    ret = "B30";            // 4101 - B30 
                    break;
                case 4102:
                    ret = "U10";            // U10 - Voltmeter
                    break;
                case 4103:
                    ret = "U30";            // U30 - U + Uh
                    break;
                case 4104:
                    ret = "U20";            // U20 - U+Ih
                    break;
                case 4105:
                    ret = "I30";            // I30 - 3x I
                    break;
                case 4106:
                    ret = "I31";            // I31 - 3x I Harmorics 31st (Aphase2 adress) 
                    break;
                case 4107:
                    ret = "I35";            // I35 - 3x I Harmorics 
                    break;
                case 4108:
                    ret = "I45";            // I45 - 3x I Harmorics + Waveform 
                    break;
                case 4109:
                    ret = "I60";            // I60 - U3xI Harmonics 
                    break;
                case 4110:
                    ret = "I61";            // I61 - U3xI Harmonics 31st 
                    break;
                case 4111:
                    ret = "I33";
                    break;
                case 4113:
                    ret = "I43";            // 4 channel analog input module
                    break;

                case 4114:
                    ret = "IO10";            // Input output module
                    break;
                case 4121:
                    ret = "B10";            // B10
                    break;

                case 4115:
                    ret = "IO20";            // Input output module 20
                    break;

                case 4300:
                    ret = "D30";
                    break;
                case 4301:
                    ret = "D50";
                    break;
                case 4303:
                    ret = "D70";
                    break;
                case 4304:
                    ret = "D40";
                    break;

                case 4117:
                    ret = "U31DC";
                    break;
                case 4118:
                    ret = "I35DC";
                    break;
                case 4119:
                    ret = "U32DC";
                    break;
                case 4120:
                    ret = "I30DC";                  
                        break;
            }

            return ret;
        }
        #endregion

        #region getting sw version
        /// <summary>
        /// Gets the product software vesrion.
        /// </summary>
        /// <param name="Cfg">The Configuration</param>
        /// <returns></returns>
        public static double GetProductSoftwareVesrion(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // The raw register holds the version times 100, so 215 reads as 2.15. A failed read
            // returns 0.
            ushort mRegAddress = 50007;
            ushort mRegLength = 1;
            ushort[] mRegValues = null;
            double mSoftwareVersion = 0;

            ProtocolModBus.ProtocolModBus mProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            mRegValues = mProtocolModBus.ReadOperation(mRegAddress, mRegLength, null);

            if (mRegValues != null)
            {
                mSoftwareVersion = (double)mRegValues[0] / 100;
            }

            return mSoftwareVersion;
        }

        
        /// <summary>
        /// Gets the JBUS vesrion.
        /// </summary>
        /// <param name="Cfg">The Configuration.</param>
        /// <returns></returns>
        public static double GetJBUSVesrion(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // Same scaling as the raw value: a raw 1203 reads as 12.03.
            return ((double)GetJBUSVesrionInRawValue(Cfg, protocol) / 100);
           
        }

        /// <summary>
        /// Gets the JBUS vesrion in raw value.
        /// </summary>
        /// <param name="Cfg">The Configuration.</param>
        /// <returns></returns>
        public static int GetJBUSVesrionInRawValue(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // A failed read returns 0, which can't be told apart from a device that reports
            // version 0.
            ushort mRegAddress = JBUS_VERSION_ADDRESS;
            ushort mRegLength = 1;
            ushort[] mRegValues = null;
            int mJbusVersion = 0;

            ProtocolModBus.ProtocolModBus mProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            mRegValues = mProtocolModBus.ReadOperation(mRegAddress, mRegLength, null);

            if (mRegValues != null)
            {
                mJbusVersion = (int)mRegValues[0];

            }

            return mJbusVersion;
        }

        /// <summary>
        /// Checks the availablity of this service.
        /// </summary>
        /// <param name="serviceCfg">The service CFG.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="supportedJbusVersion">The supported JBUS version.</param>
        /// <returns></returns>
        public static bool CheckTheAvailablityByJBusVersion(ServiceCfg serviceCfg, Protocol.Protocol protocol, ushort supportedJbusVersion)
        {
            // Compares the raw version register with supportedJbusVersion, which is in the same
            // scaled units as the raw value. A failed read counts as not available.
            ushort[] tResultArray = null;
            bool tResult = false;
            ProtocolModBus.ProtocolModBus tModBusProtocol = protocol as ProtocolModBus.ProtocolModBus;
            tResultArray = tModBusProtocol.ReadOperation(JBUS_VERSION_ADDRESS, 1, null);
        
            if (tResultArray != null)
            {
                if (tResultArray[0] >= supportedJbusVersion)
                {
                    tResult = true;
                }
            }

            return tResult;
        }
        #endregion

        /// <summary>
        /// Gets the input number list.
        /// </summary>
        /// <param name="optionModule">The option module.</param>
        /// <param name="moduleType">Type of the module.</param>
        /// <param name="noOfDeviceInput">The no of device input.</param>
        /// <param name="noOfInputPerModule">The no of input per module.</param>
        /// <returns></returns>
        public static List<int> GetInputNumberList(OptionModuleType[] optionModule, OptionModuleType moduleType, ushort noOfDeviceInput, ushort noOfInputPerModule)
        {
            // Device inputs come first and are numbered from 1. Each matching module slot then
            // adds two inputs numbered after them.
            List<int> inputList = new List<int>();
            for (int i = 1; i <= noOfDeviceInput; i++)
            {
                inputList.Add(i);
            }

            for (int i = 0; i < optionModule.Length; i++)
            {
                if (optionModule[i] == moduleType)
                {
                    // For slot i, the inputs are i*noOfInputPerModule + noOfDeviceInput + 1 and
                    // the next number up. With 4 device inputs, 2 per module and a match in slot
                    // 1, this adds 7 and 8. Only two inputs per slot are ever added, whatever
                    // noOfInputPerModule is.
                    inputList.Add(i * noOfInputPerModule + (noOfDeviceInput + 1));
                    inputList.Add(i * noOfInputPerModule + (noOfDeviceInput + 2));
                }
            }

            return inputList;
        }
        #endregion
    }
}
