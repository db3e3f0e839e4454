/*
 * Base for the meter history readers. It holds the requested time window, clamps it to the range
 * it accepts, and tests timestamps against it. By default, the history service counts as available
 * only when the meter reports the memory module option. The readers compare their decoded
 * timestamps with StartDateTime and EndDateTime, so the window set by GetHistoryParameters decides
 * what they keep.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueHistory : DeviceValue
    {
        public const int OPTIONS_START_ADDRESS = 0x102;
        public const int OPTIONS_REGISTERS_LENGTH = 4;
        public const int MEMORY_MODULE_OPTION = 0x40;
        /// <summary>
        /// Equals DateTime.MinValue; the readers return it when a pointer block has the wrong
        /// length.
        /// </summary>
        public static DateTime DEFAULTDATETIME = new DateTime(1, 1, 1);

        private DateTime m_StartDateTime;
        private DateTime m_EndDateTime;

        protected DateTime StartDateTime 
        { 
            get { return m_StartDateTime; } 
            set { m_StartDateTime = value; } 
        }

        protected DateTime EndDateTime
        {
            get { return m_EndDateTime; }
            set { m_EndDateTime = value; }
        }

        public virtual void GetHistoryParameters(object histParam)
        {
            // The window is limited to one year back and two days ahead of now; a request beyond
            // either edge is clipped, and without a CHistoryParam the full limits apply.
            DateTime initialDateTime = DateTime.Now.AddYears(-1);
            DateTime finalDateTime = DateTime.Now.AddDays(2);

            StartDateTime = initialDateTime;
            EndDateTime = finalDateTime;

            CHistoryParam param = histParam as CHistoryParam;
            if (param != null)
            {
                if (param.StartDateTime < initialDateTime)
                    StartDateTime = initialDateTime;
                else
                    StartDateTime = param.StartDateTime;

                if (param.EndDateTime > finalDateTime)
                    EndDateTime = finalDateTime;
                else
                    EndDateTime = param.EndDateTime;

                // An empty or inverted request collapses to the single instant now, so only a
                // timestamp exactly equal to it passes IsDateTimeInRange.
                if (StartDateTime >= EndDateTime)
                {
                    StartDateTime = DateTime.Now;
                    EndDateTime = StartDateTime;
                }
            }
        }

        protected virtual bool IsDateTimeInRange(DateTime dateTimeValue)
        {
            bool outOfLimit = false;
            // Both edges are inclusive, and the result is true when the value lies inside the
            // window.
            if ((dateTimeValue >= StartDateTime) && (dateTimeValue <= EndDateTime))
            {
                outOfLimit = true;
            }
            return outOfLimit;
        }

        protected bool CheckMemoryModuleExists(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            //If present, the "memory module" option is at the start of registers 0x102 to 0x105
            //the "memory module" option code is 64(=0x40)
            ushort[] optionRegisters = null;
            bool isPresent = false;
            ProtocolModBus.ProtocolModBus modBusProtocol = protocol as ProtocolModBus.ProtocolModBus;

            optionRegisters = modBusProtocol.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (optionRegisters != null)
            {
                for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                {
                    // The code may sit in any of the four registers, and the first match ends the
                    // scan; a null read reports no module.
                    if (optionRegisters[i] == MEMORY_MODULE_OPTION)
                    {
                        isPresent = true;
                        break;
                    }
                }
            }
            return isPresent;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return CheckMemoryModuleExists(Cfg, protocol);
        }
    }
}
