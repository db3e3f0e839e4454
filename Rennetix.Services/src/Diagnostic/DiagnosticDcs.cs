using System.Collections.Generic;
using System.Linq;
using Rennetix.Services.Diagnostic;
using Rennetix.Services.Service;
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Container for driver diagnostics; it has no scalar value, so Value, unit and formatted text
    /// are all empty.
    /// </summary>
    [DataContract]
    public class DiagnosticDcs : CValue, IDiagnosticDcs
    {
        #region Services implementation

        private List<IDiagnosticDriver> m_drivers = new List<IDiagnosticDriver>();

        #endregion

        public override string Value
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// The default unit is empty since this object can't be displayed as is
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the list of diagnostic_driver
        /// </summary>
        [DataMember]
        public IList<IDiagnosticDriver> Drivers 
        {
            // Callers get a read-only wrapper and cannot add or remove drivers through it.
            get { return m_drivers.AsReadOnly(); }
            // Takes a copy, so later changes to the given list are not seen; a null value throws
            // ArgumentNullException.
            set { m_drivers = value.ToList(); } // This will not mofity the value but overwrite it
        }
    }
}
