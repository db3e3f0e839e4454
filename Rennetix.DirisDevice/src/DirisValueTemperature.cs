using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Protocol;
using System;
using Rennetix.Modules;
using Rennetix.ProtocolModBus;
using System.Linq;
using Ixvetia.Framework.Extension;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Abstract value for temperatures
    /// </summary>
    public abstract class DirisValueTemperature : DeviceValue
    {

        #region "Methods Protected"
        /// <summary>
        ///  to get the temperature value
        /// </summary>
        /// <param name="temperatureValue"> Temperature value </param>
        /// <param name="scale"> Scale </param>
        /// <returns>  Temperature in degree </returns>
        protected CTemprature GetTemperatureValue(short temperatureValue, double scale = 1.0)
        {
            // Base class for temperature values, with shared decoding and a check of the sensor
            // count.
            CTemprature temperatureInDegreeC = new CTemprature();
            // All low 15 bits set marks the error value, so both 32767 and -1 count as out of
            // range.
            var isOutOfRange = (temperatureValue & 0x7fff) == 0x7fff; // if error indiction bit is present, temperature is out of range
            temperatureInDegreeC.IsOutOfRange = isOutOfRange;
            // An out-of-range result keeps its default degree value and has no update date.
            if (!isOutOfRange)
            {
                // Scale 100 turns 2150 into 21.5; scale 1 leaves the register value as is.
                temperatureInDegreeC.DegreeCentiGrade = (double)temperatureValue / scale;
                temperatureInDegreeC.LastUpdateDate = DateTime.Now;
            }

            return temperatureInDegreeC;
        }

        
      
        /// <summary>
         /// to check whether the service is available for checking the properties of the services
         /// </summary>
         /// <param name="deviceName"></param>
         /// <param name="serviceName"></param>
         /// <param name="count"></param>
         /// <returns></returns>
        protected bool IsServiceAvailable(string deviceName, string serviceName, int count)
        {
            // The count service must be known to BaseDevice.Services; if it is not found, the next
            // lines dereference null.
            var oService = BaseDevice.Services.FindService(serviceName); // find the service from the service provider, need for internal temperature
            var servicemodbusframecfg = oService.Cfg as ServiceModBusFrameCfg;
            var readCountOfTemp = Protocol.ReadServiceForced(deviceName, (ServiceCfg)oService.Cfg, null, null); // read the count of the temperture sensor availble
            var serviceModBusCfg = Cfg as ServiceModBusFrameCfg; //get the service configuration

            // Takes a CCount result when present, otherwise converts the raw value; either count
            // must reach the required number.
            return readCountOfTemp.Success && ((readCountOfTemp.Value as CCount)?.Count >= count || readCountOfTemp.Value.Value.To(0) >= count);
        }

        #endregion
    }

}
