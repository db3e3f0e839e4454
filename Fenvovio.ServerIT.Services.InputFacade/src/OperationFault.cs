using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvovio.ServerIT.Services.InputFacade
{
    /// <summary>
    /// Represents the fault details for an error during
    /// the process of a request
    /// </summary>
    [DataContract(Namespace = "http://fenvovio.com/ServerIT.Services.InputFacade")]
    public class OperationFault
    {
        /// <summary>
        /// Always set by the constructor, but the serializer bypasses constructors, so after
        /// deserialization it holds whatever the sender sent, which may be null.
        /// </summary>
        private List<string> _messages;

        /// <summary>
        /// Creates a new instance of the OperationFault class
        /// </summary>
        public OperationFault(bool isError, params string[] messages)
        {
            this._isError = isError;
            this._messages = new List<string>();
            foreach (string message in messages)
                if (message != null)
                    this.Messages.Add(message);
        }

        private bool _isError;

        /// <summary>
        /// Contains a boolean value that specify if it's an
        /// error or information report
        /// </summary>
        [DataMember]
        public bool IsError
        {
            get { return _isError; }
            set { _isError = value; }
        }

        /// <summary>
        /// The list of messages about this fault
        /// </summary>
        [DataMember]
        public List<string> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }
    }
}
