using System;

using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CReadSNMPProtocol
    /// </summary>
    [DataContract]
    public class CReadSNMPProtocolParam : CParam
    {
        /// <summary>
        /// The OID string is the only field used for equality.
        /// </summary>
        string oID;
        /// <summary>
        /// OID acccessor.
        /// </summary>
        [DataMember]
        public string OID
        {
            get { return oID; }
            set { oID = value; }
        }
        /// <summary>
        /// Overrides the Equals method.
        /// </summary>
        /// <param name="obj">object to compare.</param>
        /// <returns>returns whether object is equal.</returns>
        public override bool Equals(object obj)
        {
            bool status = false;
            if (obj is CReadSNMPProtocolParam)
            {
                // Equal when the OIDs compare equal with String.Compare. Two null OIDs also count
                // as equal.
                status = (String.Compare((obj as CReadSNMPProtocolParam).OID as string, OID) == 0);
            }
            return status;
        }
    }
}
