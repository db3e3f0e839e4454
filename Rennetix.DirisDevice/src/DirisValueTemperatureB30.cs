using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using System;
using System.Xml.Linq;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class is used when the service has to response the value of 4 temperature
    /// We have a parameter to spcify the number of temperature reading occurences
    /// </summary>
    public class DirisValueTemperatureB30 : DirisValueTemperature
    {
        #region "Constructors"

        /// <summary>
        /// Returns up to four sensor temperatures, or one of them, as set by the Occurences and
        /// Occurence attributes.
        /// </summary>
        public DirisValueTemperatureB30(XElement xml_node_param)
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CTempratures();
            if (xml_node_param != null) //parameters are not null
            {
                XAttribute attribute = xml_node_param.Attribute(XML_ATTR_TEMP_AVAIL_ADDR);  //searching  address of availability of temperature sensors

                if (attribute != null)
                {
                    // A missing or unparsable attribute leaves the field at 0.
                    if (!UInt16.TryParse(attribute.Value, out m_TemperatureAvailabilityAddress))
                    {
                    }
                }

                attribute = xml_node_param.Attribute(XML_ATTR_TEMP_AVAIL_ADDR_LEN);  //searching   availability of temperature sensors of length
                if (attribute != null)
                {
                    if (!UInt16.TryParse(attribute.Value, out m_LenOfAvailability))
                    {
                    }
                }

                attribute = xml_node_param.Attribute(XML_ATTR_OCCURENCE);  //  read the occurence that needs to be responsed to the client
                if (attribute != null)
                {
                    // Occurences 1 returns one temperature; any other value returns a list or the
                    // sensor chosen by Occurence.
                    if (!UInt16.TryParse(attribute.Value, out m_Occurences))
                    {
                    }
                }

                attribute = xml_node_param.Attribute(XML_ATTR_OCCURENCE_NUMBER);  //  Request to get a temperature value in specfic occurence
                if (attribute != null)
                {
                    // Occurence is 1-based; 0 means return the first Occurences sensors as a list.
                    UInt16.TryParse(attribute.Value, out m_OccurenceNumber);
                }
            }
            else
            {
            }
        }
        #endregion

        #region "Methods Protected"

        /// <summary>
        /// Does nothing because ReadServiceForced fills the service value itself.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Reads the service forced
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // Reads the availability registers, then each sensor whose bit is set, and builds the
            // result from the Occurences settings.
            ICmdResult result = null;
            //read the availability
            UInt16[] readResult;
            int availability = 0;
            UInt16 temperatureupdaterate = 0; //used as temperature update rate for storing the temp count value in the next one byte
            var oProtocol = Protocol as ProtocolModBus.ProtocolModBus;
            var modBusCfg = Cfg as ProtocolModBus.ServiceModBusCfg;
            // Both registers are read here; a short or failed read leaves the mask at 0, so every
            // sensor stays out of range.
            readResult = oProtocol.ReadOperation(m_TemperatureAvailabilityAddress, m_LenOfAvailability);
            if (readResult != null && readResult.Length >= m_LenOfAvailability && readResult.Length > 1)
            {
                availability = readResult[0];
                // The second register is the bit mask of present sensors, bit 0 for the first
                // sensor.
                temperatureupdaterate = readResult[1];
            }

            // Only a ServiceModBusCfg gives the start address and length for each sensor read.
            if (modBusCfg != null)
            {
                CTempratures temperatures = m_serviceValue as CTempratures;

                if (temperatures != null)
                {
                    // store the temperature read time
                    temperatures.LastUpdateDate = DateTime.Now;
                    // preset every sensor with an out of range value
                    temperatures.Temperatures = Enumerable.Range(0, m_maxTemperatures).Select(_ => GetTemperatureValue(32767, 100)).ToList<ITemprature>();

                    // Sensor i is at StartAddress + i * Len, e.g. start 100 and Len 1 puts the
                    // third sensor at 102.
                    for (int i = 0; i < m_maxTemperatures; i++)
                    {
                        //check bit set in the listed availability register, mask to check which  bit is set
                        if ((temperatureupdaterate & (1 << i)) != 0)
                        {
                            //calculate sensor address, all sensors are contiguous
                            UInt16 sensorAdress = (UInt16)(modBusCfg.StartAddress + (i * modBusCfg.Len));
                            readResult = oProtocol.ReadOperation(sensorAdress, modBusCfg.Len);
                            // A failed or short sensor read keeps that sensor's preset
                            // out-of-range value.
                            if (readResult != null && readResult.Length == modBusCfg.Len)
                            {
                                temperatures.Temperatures[i] = GetTemperatureValue(
                                                        (new OneWordModBusValue(readResult[0])).IntValue, 100);
                            }
                        }
                    }


                    // if  occurence not 0 and occurence is `1` then just take temperature value `only one temperature`
                    if (m_Occurences == 1)
                    {
                        // Takes the first valid sensor, or else the first sensor, which is then
                        // out of range and gives the error result.
                        CTemprature outTemp = (CTemprature)(temperatures.Temperatures.FirstOrDefault(item => !item.IsOutOfRange) ?? temperatures.Temperatures.FirstOrDefault());
                        //check whether the temperature value is out of block or not
                        if (!outTemp.IsOutOfRange)
                        {
                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, outTemp);
                        }
                        else
                        {
                            result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)CmdResult.ErrorCodes.ERROR_COMM_VALUE_OUT_OF_RANGE, string.Empty, outTemp);
                        }
                    }
                    else// return more than one occureences 
                    {
                        //if occurences is zero returns the occurences from 1 to 4
                        if (m_OccurenceNumber == 0)
                        {
                            // Ex: if occurence is 3 get first specified 3 (m_Occurences as specified in the xml) occurences
                            temperatures.Temperatures = temperatures.Temperatures.Take(m_Occurences).ToList<ITemprature>();
                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, temperatures);
                        }
                        else //if occurence >1 and m_Occurence number >1, from the specific choice of occurence, if it is a out of range value donot return the value, else return the value 
                        {
                            // Occurence number beyond the list length makes ElementAt throw.
                            CTemprature tempOccurence = temperatures.Temperatures.ElementAt(m_OccurenceNumber - 1) as CTemprature;
                            // A null element or an out-of-range value both give the out-of-range
                            // error.
                            if (tempOccurence?.IsOutOfRange == false)
                            {
                                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, tempOccurence);
                            }
                            else
                            {
                                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)CmdResult.ErrorCodes.ERROR_COMM_VALUE_OUT_OF_RANGE, string.Empty, tempOccurence);
                            }
                        }
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)CmdResult.ErrorCodes.ERROR_COMM_GENERAL, string.Format("Device is not in good configuration, respective module not present"));
                }
            }
            else
            {
                // Fixed code -4 here instead of a named error code.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }
        /// <summary>
        /// The service exists when the sensor mask register is non-zero, i.e. at least one sensor
        /// is present.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            UInt16[] readResult;
            int availability = 0;
            int temperatureupdaterate = 0; //used as temperature update rate for storing the temp count value in the next one byte
            bool isServiceAvailable = false;
            var oProtocol = protocol as ProtocolModBus.ProtocolModBus;
            // Needs the protocol to be ProtocolModBus; any other protocol leaves oProtocol null.
            readResult = oProtocol.ReadOperation(m_TemperatureAvailabilityAddress, m_LenOfAvailability);
            if (readResult != null && readResult.Length >= m_LenOfAvailability && readResult.Length > 1)
            {
                availability = readResult[0];
                temperatureupdaterate = readResult[1];
            }
            // A failed read leaves the mask at 0, so the service counts as unavailable.
            isServiceAvailable = temperatureupdaterate != 0 ;
            return isServiceAvailable;
        }
        #endregion

        #region "Fields"
        /// <summary>
        /// Four sensors, one bit each in the low bits of the mask register.
        /// </summary>
        private static int m_maxTemperatures = 4;
        public const string XML_ATTR_TEMP_AVAIL_ADDR = "TemperatureAvailabilityAddress";       //Address of temperature availability in PMD device
        public const string XML_ATTR_TEMP_AVAIL_ADDR_LEN = "LenOfAvailability";     //only one register located in availability address
        public const string XML_ATTR_OCCURENCE = "Occurences";          // Number of occurences (Ex: Maximum of Temperature or A minimum of temperature)
        public const string XML_ATTR_OCCURENCE_NUMBER = "Occurence";

        private UInt16 m_TemperatureAvailabilityAddress;    //address of availability of temperature
        private UInt16 m_LenOfAvailability;                 // availability of lengths
        private UInt16 m_Occurences;                        // Number of occurences      
        private UInt16 m_OccurenceNumber;                   // Occurence number like `2` used for minimum of temperature (1. Maximum of temperature ,2: Mimimum of temperature)  

        #endregion


    }
}
