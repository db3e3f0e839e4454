/*
 * Holds one reset service as a serializable list of parameter strings, which CResetServices joins
 * into its text.
 */
using Rennetix.Services;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CResetService : IResetService
    {
        private List<string> m_ResetParameters;

        public CResetService()
        {
            // The list starts empty rather than null, so a new instance joins to an empty string.
            m_ResetParameters = new List<string>();
        }


        /// <summary>
        /// Gets or sets the reset parameters.
        /// </summary>
        /// <value>The reset parameters.</value>
        [DataMember]
        public List<string> ResetParameters
        {
            set
            {
                m_ResetParameters = value;
            }
            get
            {
                return m_ResetParameters;
            }
        }

    }
}
