namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// classe RepositoryFault.
    /// </summary>
    [DataContract]
    public class RepositoryFault
    {
        /// <summary>
        /// The messages.
        /// </summary>
        private List<string> _message = new List<string>();
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryFault" /> class.
        /// </summary>
        public RepositoryFault()
        {
            
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryFault" /> class.
        /// </summary>
        /// <param name="ex">The ex.</param>
       public RepositoryFault(string ex)
        {
            // Appends the message to the list that already exists, so a fault built this way holds
            // exactly one message.
            Message.Add(ex);
            
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        [DataMember]
        public List<string> Message
        {
            get
            {
                return _message;
            }

            set
            {
                // Replaces the whole list. Assigning null here makes the one-argument constructor
                // and callers that add messages fail.
                _message = value;
            }
        }

        }

}
