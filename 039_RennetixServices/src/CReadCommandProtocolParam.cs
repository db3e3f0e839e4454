using System;

using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CReadCommandProtocol
    /// </summary>
    [DataContract]
    public class CReadCommandProtocolParam : CParam
    {       
        /// <summary>
        /// Holds the command text, which is also the only field used for equality.
        /// </summary>
        string commandToSend;
        /// <summary>
        /// CommandToSend acccessor.
        /// </summary>
        [DataMember]
        public String CommandToSend
        {
            get { return commandToSend; }
            set { commandToSend = value; }
        }
        /// <summary>
        /// Overrides the Equals method.
        /// </summary>
        /// <param name="obj">object to compare.</param>
        /// <returns>returns whether object is equal.</returns>
        public override bool Equals(object obj)
        {
            bool status = false;
            if (obj is CReadCommandProtocolParam)
            {
                // Two parameters are equal when their command strings compare equal with
                // String.Compare. Two null commands also count as equal.
                status = (String.Compare((obj as CReadCommandProtocolParam).CommandToSend as string, CommandToSend) == 0);             
            }
            // Any object that is not a CReadCommandProtocolParam, including null, is never equal.
            return status;
        }
    }
}
