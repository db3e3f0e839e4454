/*
 * Maps a single Modbus register to an EN 50160 event-log category, stored in a
 * CEN50160EventLogData service value. The mapping uses a fixed code table in GetEventLogType.
 */
using System.Linq;
using Rennetix.Services.Metrology;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Value for the EN 50160 Event Log Data
    /// </summary>
    public class DirisValuePMDEN50160EventLogData : DeviceValue
    {
        public DirisValuePMDEN50160EventLogData()
        {
            this.m_protoValue = new OneWordModBusValue();
            this.m_serviceValue = new CEN50160EventLogData();
        }

        /// <summary>
        /// Updates the service value from the proto value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The register's value is cast to ushort before lookup.
            ushort eventLogTypeVal = (ushort)(this.m_protoValue as OneWordModBusValue).SingleValue;
            EN50160EventLogData eventLogType = GetEventLogType(eventLogTypeVal);
            (this.m_serviceValue as CEN50160EventLogData).EventLogData = eventLogType;
        }
        /// <summary>
        /// Get the Event Log type
        /// </summary>
        private EN50160EventLogData GetEventLogType(ushort eventlogTypeVal)
        {
            // The NoEvent default also covers every code outside 0–5. Example: code 9 gives
            // NoEvent.
            EN50160EventLogData eventlogType = EN50160EventLogData.NoEvent;
            // Codes 0 to 5 map in order to NoEvent, Voltageswell, Voltagesdip, ShortInterruption,
            // Transient and UnlockingKeypad. Example: 2 gives Voltagesdip.
            switch (eventlogTypeVal)
            {
                case 0: 
                    eventlogType = EN50160EventLogData.NoEvent;
                break;
                case 1: 
                    eventlogType = EN50160EventLogData.Voltageswell; 
                break;
                case 2: 
                    eventlogType = EN50160EventLogData.Voltagesdip; 
                break;
                case 3: 
                    eventlogType = EN50160EventLogData.ShortInterruption;
                break;
                case 4: 
                    eventlogType = EN50160EventLogData.Transient; 
                break;
                case 5: eventlogType = EN50160EventLogData.UnlockingKeypad; break;
            }

            return eventlogType;
        }
    }
}
