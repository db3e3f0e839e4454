using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Data Access enumeration
    /// </summary>
    public enum VariableDataAccess
    {
        /// <summary>
        /// Compare data type
        /// </summary>
        Single,
        /// <summary>
        /// AND data type
        /// </summary>
        And,
        /// <summary>
        /// OR data type
        /// </summary>
        Or,
    }
}
