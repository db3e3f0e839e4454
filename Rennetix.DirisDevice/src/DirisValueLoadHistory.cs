/*
 * Base class for load histories. It holds the requested time window and the zero-based load
 * number. GetHistoryParameters fills these from a parameter object, keeping the window within one
 * year back and two days ahead of now. IsDateTimeInRange tests a timestamp against the window.
 * IsLoadAvailable, which CheckTheAvailablityOfThisService delegates to, reads a load count and a
 * bitmask from two words at 0x34C0 and tests the bit of the current load.
 */
using System;
using Ixvetia.Framework.Extension;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class DirisValueLoadHistory : DeviceValue
    {        
        #region Fields

        /// <summary>
        /// 
        /// </summary>
        public static DateTime DEFAULTDATETIME = new DateTime(1, 1, 1);

        #region Const        
        /// <summary>
        /// 
        /// </summary>
        private ushort AVAIL_LOADS_START_ADDR = 0x34C0;

        /// <summary>
        /// 
        /// </summary>        
        private ushort AVAIL_LOADS_ADDR_LEN = 0x02;          

        /// <summary>
        /// 
        /// </summary>
        private ushort[] AVAIL_VALUES = 
            { 
                0x0001, 0x0002, 0x0004, 0x0008
                , 0x0010, 0x0020, 0x0040, 0x0080
                , 0x0100, 0x0200, 0x0400, 0x0800
                , 0x1000, 0x2000, 0x4000, 0x8000
            };

        #endregion

        /// <summary>
        /// Set by GetHistoryParameters and read by the history readers through the protected
        /// properties.
        /// </summary>
        private DateTime m_StartDateTime;        
        private DateTime m_EndDateTime;        
        private int m_LoadNumber;
        private ushort m_PowerType;

        #endregion

        #region Properties

        /// <summary>
        /// 
        /// </summary>
        protected DateTime StartDateTime
        {
            get { return this.m_StartDateTime; }
            set { this.m_StartDateTime = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected DateTime EndDateTime
        {
            get { return this.m_EndDateTime; }
            set { this.m_EndDateTime = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected int LoadNumber
        {
            get { return this.m_LoadNumber; }
            set { this.m_LoadNumber = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="histParam"></param>
        public virtual void GetHistoryParameters(object histParam)
        {
            // Default window runs from one year before now to two days after now, with load 0.
            StartDateTime = DateTime.Now.AddYears(-1);
            EndDateTime = DateTime.Now.AddDays(2);
            this.LoadNumber = 0;
            var refLoadparam = histParam as CHistoryLoadParam;

            // Converts the one-based LoadNumber to zero-based: 3 becomes 2. A missing parameter or
            // a value of 0 or less keeps 0.
            if (refLoadparam != null && refLoadparam.LoadNumber > 0)
            {
                this.LoadNumber = refLoadparam.LoadNumber - 1;
            }

            // Checked separately from the load parameter, so one object can supply both when its
            // type allows.
            var refParam = histParam as CHistoryParam;

            if (refParam != null)
            {
                // Requests can only narrow the default window. A start two years back keeps the
                // one-year-back default.
                if (refParam.StartDateTime >= this.StartDateTime)
                {
                    this.StartDateTime = refParam.StartDateTime;
                }

                if (refParam.EndDateTime <= this.EndDateTime)
                {
                    this.EndDateTime = refParam.EndDateTime;
                }

                // An empty or inverted window collapses to the single instant of now, so only a
                // timestamp equal to it would pass IsDateTimeInRange.
                if (this.StartDateTime >= this.EndDateTime)
                {
                    this.StartDateTime = DateTime.Now;
                    this.EndDateTime = StartDateTime;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dateTimeValue"></param>
        /// <returns></returns>
        protected virtual bool IsDateTimeInRange(DateTime dateTimeValue)
        {
            var ret = false;

            // Both bounds are inclusive.
            if (dateTimeValue >= this.StartDateTime && dateTimeValue <= this.EndDateTime)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        protected virtual bool IsLoadAvailable(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] availLoads = null;
            var retVal = false;
            ProtocolModBus.ProtocolModBus refModBus = protocol as ProtocolModBus.ProtocolModBus;

            availLoads = refModBus.ReadOperation(this.AVAIL_LOADS_START_ADDR, this.AVAIL_LOADS_ADDR_LEN);
            if (availLoads != null)
            {
                // Word 0 holds the number of loads and word 1 a bitmask with one bit per load.
                // LoadNumber is zero-based here, so load index N tests bit N.
                if (this.LoadNumber >= 0 && this.LoadNumber < availLoads[0])
                {
                    // With LoadNumber 2 and words [4, 0x0005], AVAIL_VALUES[2] is 0x0004, which is
                    // set in 0x0005, so the load is available.
                    retVal = (availLoads[1] & this.AVAIL_VALUES[this.LoadNumber]) == (this.AVAIL_VALUES[this.LoadNumber]);
                }
            }

            // False when the read fails or the load index is not below the device's load count.
            return retVal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override bool CheckTheAvailablityOfThisService(Protocol.ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return this.IsLoadAvailable(Cfg, protocol);
        }
        #endregion
    }
}
