using System;

namespace Rennetix.ServerItExchange
{
    /// <summary>
    /// Error codes shared by the exchange. They are static readonly rather than const, so they
    /// cannot be used as switch case labels.
    /// </summary>
    public static class ErrorCode {
        /// <summary>
        /// Zero means success. The codes from 1 to 7 must stay distinct because callers compare by
        /// value.
        /// </summary>
        public static readonly int None = 0;

        /// <summary>
        /// Unable to find device, node, board or channel in the tree structure.
        /// </summary>
        public static readonly int Unknown = 1;

        /// <summary>
        /// The owner node has the wrong type or the RackPDU does not belong to a LinkPDU or a BackBox
        /// </summary>
        public static readonly int Configuration = 2;

        /// <summary>
        /// Exception received when calling a RenneTixService method
        /// </summary>
        public static readonly int Exception = 3;

        /// <summary>
        /// ServerIT Exception : Configuration file does not correspond to activation code
        /// </summary>
        public static readonly int Forbidden = 4;

        /// <summary>
        /// ServerIT Exception : communication issue between ServerITService and ServerIT.exe
        /// </summary>
        public static readonly int Communication = 5;

        /// <summary>
        /// ServerIT Exception : Access issue while trying to (de)serialize a file
        /// </summary>
        public static readonly int Access = 6;

        /// <summary>
        /// ServerIT Exception : API reading does not return probable values
        /// </summary>
        public static readonly int DataInactive = 7;
    }
}  
