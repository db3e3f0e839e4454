using System;

namespace Rennetix.Services.Diagnostic
{
    public class DiagnosticResult : IDiagnosticResult
    {
        private IDiagnostic m_diagnostic;

        private string m_errorInfo;

        private bool m_success;

        private int m_errorCode;

        private Type m_diagnosticType;

        /// <summary>
        /// IDiagnostic object which desribe the Diagnostic result
        /// </summary>
        public IDiagnostic Diagnostic 
        {
            get { return m_diagnostic; } 
            set { m_diagnostic = value; }
        }

        /// <summary>
        /// The error message 
        /// </summary>
        public string ErrorInfo
        {
            get { return m_errorInfo; } 
            set { m_errorInfo = value; }
        }

        /// <summary>
        /// Boolean that informs reporting was success or not
        /// </summary>
        public bool Success
        {
            get { return m_success; } 
            set { m_success = value; }
        }

        /// <summary>
        /// Reporting failure error code
        /// </summary>
        public int ErrorCode
        {
            get { return m_errorCode; } 
            set { m_errorCode = value; }
        }

        /// <summary>
        /// Type of associated reporting
        /// </summary>
        public Type DiagnosticType
        {
            get { return m_diagnosticType; } 
            set { m_diagnosticType = value; }
        }
    }
}
