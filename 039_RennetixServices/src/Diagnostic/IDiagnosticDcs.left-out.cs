using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.Services.Diagnostic
{
    /// <summary>
    /// Implementation of the <see cref="IDiagnosticResult"/> interface
    /// </summary>
    public class DiagnosticResult : IDiagnosticResult
    {
        #region Private fields
        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.Diagnostic"/>
        /// </summary>
        private IDiagnostic m_diagnostic;

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.ErrorInfo"/>
        /// </summary>
        private string m_errorInfo;

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.Success"/>
        /// </summary>
        private bool m_success;

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.ErrorCode"/>
        /// </summary>
        private int m_errorCode;

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.DiagnosticType"/>
        /// </summary>
        private Type m_diagnosticType;
        #endregion


        #region IDiagnosticResult implementation

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.Diagnostic"/>
        /// </summary>
        public IDiagnostic Diagnostic
        {
            get
            {
                // Diagnostic, ErrorInfo, Success and ErrorCode are set independently; nothing here
                // keeps them consistent with each other.
                return m_diagnostic;
            }

            set
            {
                m_diagnostic = value;
            }
        }

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.ErrorInfo"/>
        /// </summary>
        public string ErrorInfo
        {
            get
            {
                return m_errorInfo;
            }

            set
            {
                m_errorInfo = value;
            }
        }

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.Success"/>
        /// </summary>
        public bool Success
        {
            get
            {
                return m_success;
            }

            set
            {
                m_success = value;
            }
        }

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.ErrorCode"/>
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return m_errorCode;
            }

            set
            {
                m_errorCode = value;
            }
        }

        /// <summary>
        /// Refer to <see cref="IDiagnosticResult"/>.<see cref="IDiagnosticResult.DiagnosticType"/>
        /// </summary>
        public Type DiagnosticType
        {
            get
            {
                return m_diagnosticType;
            }

            // Holds a runtime Type, which the data contract serializer cannot carry as is, so this
            // class travels only by reference.
            set
            {
                m_diagnosticType = value;
            }
        }
        #endregion
    }
}
