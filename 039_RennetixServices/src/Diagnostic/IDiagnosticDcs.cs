using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Diagnostic information at the DCS level
    /// </summary>
    [DataContract]
    public class DiagnosticDcs : CValue, IDiagnosticDcs
    {
        #region Private fields
        /// <summary>
        /// Kept as a concrete List so the getter can hand out a read-only wrapper.
        /// </summary>
        private List<IDiagnosticDriver> m_drivers = new List<IDiagnosticDriver>();
        #endregion

        /// <summary>
        /// Diagnostics carry no scalar value; the CValue members return empty strings only to
        /// satisfy the base class.
        /// </summary>
        public override string Value 
        {
            get { return String.Empty;}
        }

        /// <summary>
        /// Must not be used due to meaningless implementation
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(String format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Must not be used due to meaningless implementation
        /// </summary>
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        #region IDiagnosticDCS members

        /// <summary>
        /// Collection of drivers
        /// </summary>
        [DataMember]
        public IList<IDiagnosticDriver> Drivers
        {
            get
            {
                // Callers get a read-only view; adding or removing drivers goes only through the
                // setter.
                return m_drivers.AsReadOnly();
            }

            set
            {
                // The setter copies the incoming sequence, so later changes to the caller's list
                // are not seen; a null value throws ArgumentNullException.
                m_drivers = value.ToList<IDiagnosticDriver>();
            }
        }
        #endregion
    }

    /// <summary>
    /// Implementation of IDiagnosticDriver interface
    /// </summary>
    public class DiagnosticDriver : IDiagnosticDriver
    {
        #region Private fields
        /// <summary>
        /// This class has no DataContract attribute, unlike DiagnosticDcs, which exposes it through
        /// IDiagnosticDriver.
        /// </summary>
        private string m_driver_id;
        private int m_lock_driver_err_current;
        private int m_lock_driver_err_max;
        private int m_lock_driver_err_interval_max;
        private long m_current_waiting_time;
        private long m_lock_count_current;
        private long m_lock_count_max;
        private long m_lock_count_interval_max;
        #endregion

        #region IDiagnosticDriver members

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.DriverId"/>
        /// </summary>
        public string DriverId
        {
            get { return m_driver_id; }
            set { m_driver_id = value; }
        }

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.LockDriverErrorCurrent"/>
        /// </summary>
        public int LockDriverErrorCurrent
        {
            get { return m_lock_driver_err_current; }
            set { m_lock_driver_err_current = value; }
        }

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.LockDriverErrorMax"/>
        /// </summary>
        public int LockDriverErrorMax
        {
            get { return m_lock_driver_err_max; }
            set { m_lock_driver_err_max = value; }
        }

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.LockDriverErrorIntervalMax"/>
        /// </summary>
        public int LockDriverErrorIntervalMax
        {
            get { return m_lock_driver_err_interval_max; }
            set { m_lock_driver_err_interval_max = value; }
        }

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.CurrentWaitingTime"/>
        /// </summary>
        public long CurrentWaitingTime
        {
            get { return m_current_waiting_time; }
            set { m_current_waiting_time = value; }
        }

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.LockCountCurrent"/>
        /// </summary>
        public long LockCountCurrent
        {
            get { return m_lock_count_current; }
            set { m_lock_count_current = value; }
        }

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.LockCountMax"/>
        /// </summary>
        public long LockCountMax
        {
            get { return m_lock_count_max; }
            set { m_lock_count_max = value; }
        }

        /// <summary>
        /// See <see cref="IDiagnosticDriver"/>.<see cref="IDiagnosticDriver.LockCountIntervalMax"/>
        /// </summary>
        public long LockCountIntervalMax
        {
            get { return m_lock_count_interval_max; }
            set { m_lock_count_interval_max = value; }
        }
        #endregion

        /// <summary>
        /// Generate a printable string containing diagnotic data for driver
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Columns are left-aligned: 30 characters for the id and 5 for each counter. Wider
            // values push later columns out of line. Lock counts come before driver error counts,
            // each as max, interval max and current, which is not the order the properties are
            // declared in.
            return string.Format("{0,-30} | {1,-5} | {2,-5} | {3,-5} | {4,-5} | {5,-5} | {6,-5} ", 
                                m_driver_id,
                                m_lock_count_max,
                                m_lock_count_interval_max,
                                m_lock_count_current,
                                m_lock_driver_err_max,
                                m_lock_driver_err_interval_max,
                                m_lock_driver_err_current);
        }
    }

}
