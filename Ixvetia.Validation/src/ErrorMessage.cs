using System.Collections.Generic;

namespace Ixvetia.Validation
{
    /// <summary>
    /// Class representing an Errormessage
    /// </summary>
    public class ErrorMessage
    {
        #region Properties
        /// <summary>
        /// Message identifier
        /// </summary>
        private string _messageId;

        /// <summary>
        /// Message identifier
        /// </summary>
        public string MessageId
        {
            // Empty by default, never null, when built with the parameterless constructor.
            get { return _messageId; }
            set { _messageId = value; }
        }

        /// <summary>
        /// messages parameters
        /// </summary>
        private IList<string> _messageParameters;

        /// <summary>
        /// Message parameters
        /// </summary>
        public IList<string> MessageParameters
        {
            // Holds the arguments to merge into the message looked up by MessageId. The list
            // passed in is stored as is, so later changes by the caller show up here.
            get { return _messageParameters; }
            set { _messageParameters = value; }
        }

        /// <summary>
        /// level du message
        /// </summary>
        private ErrorLevel _level;

        /// <summary>
        /// Level of severity
        /// </summary>
        public ErrorLevel Level
        {
            // Defaults to the enum's zero value with the parameterless constructor, and to Error
            // with the two-argument one.
            get { return _level; }
            set { _level = value; }
        }
        #endregion

        #region Constructors


        /// <summary>
        /// Constructor
        /// </summary>
        public ErrorMessage()
        {
            MessageId = string.Empty;
            // Starts with an empty list, so callers can add parameters without a null check.
            MessageParameters = new List<string>();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="messageID">message identifier</param>
        /// <param name="parameters">message parameters</param>
        public ErrorMessage(string messageID, IList<string> parameters)
            : this(messageID, parameters, ErrorLevel.Error)
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="messageID">message identifier</param>
        /// <param name="parameters">message parameters</param>
        /// <param name="level">error level</param>
        public ErrorMessage(string messageID, IList<string> parameters, ErrorLevel level)
        {
            // Unlike the parameterless constructor, this stores null as given for either argument.
            MessageId = messageID;
            MessageParameters = parameters;
            this.Level = level;
        }


        #endregion
    }
}
