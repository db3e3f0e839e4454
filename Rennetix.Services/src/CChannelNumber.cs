namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Channel Number Object Class
    /// </summary>
    [DataContract]
    public class CChannelNumber : CParam
    {
        /// <summary>
        /// Channel Number
        /// </summary>
        private int m_ChannelNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="CChannelNumber"/> class.
        /// </summary>
        public CChannelNumber()
        {
        }

        /// <summary>
        /// Gets or sets the Channel number.
        /// </summary>
        /// <value>
        /// The Channel number.
        /// </value>
        [DataMember]
        public int ChannelNumber
        {
            get { return this.m_ChannelNumber; }
            set { this.m_ChannelNumber = value; }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            bool result = false;
            // Any CChannelNumber, including a derived type, is compared by channel number alone.
            // Every other object, and null, is unequal.
            if (obj is CChannelNumber)
            {
                CChannelNumber cResult = obj as CChannelNumber;
                if (cResult != null)
                {
                    // Only ChannelNumber takes part in equality. For example, 3 equals 3 whatever
                    // the other inherited state.
                    if (cResult.ChannelNumber == this.ChannelNumber)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }
    }
}
