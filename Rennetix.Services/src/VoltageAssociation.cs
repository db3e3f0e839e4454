namespace Rennetix.Services
{
    /// <summary>
    /// Voltage Association
    /// </summary>
    public enum VoltageAssociation
    {
        /// <summary>
        /// Indicates that the voltage can be associated to L1N
        /// </summary>
        LineV1 = 0,
        /// <summary>
        /// Indicates that the voltage can be associated to L2N
        /// </summary>
        LineV2 = 1,
        /// <summary>
        /// Indicates that the voltage can be associated to L3N
        /// </summary>
        LineV3 = 2,
        /// <summary>
        /// Indicates that the voltage can be associated to LN
        /// </summary>
        LineVn = 3,
        /// <summary>
        /// Indicates that the voltage can be associated to L12
        /// </summary>
        LineU12 = 4,
        /// <summary>
        /// Indicates that the voltage can be associated to L23
        /// </summary>
        LineU23 = 5,
        /// <summary>
        /// Indicates that the voltage can be associated to L31
        /// </summary>
        LineU31 = 6,
        /// <summary>
        /// Indicates that the voltage is not associated to an electrical system
        /// </summary>
        LineVUndefined = 7,
        NONE,
        NOT_PRESENT,
        U12,
        U13,
        U1N,
        U23,
        Unknown,
        V12,
        V1N,
        V23,
        V2N,
        V31,
        V3N,
        VALUE_NONE,
        VALUE_V1,
        VALUE_V1_V12,
        VALUE_V2,
        VALUE_V2_V23,
        VALUE_V3,
        VALUE_V3_V31,
        VALUE_V4,
        VND,
    }
}
