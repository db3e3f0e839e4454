/*
 * Serialisable holder for the name of an overrun in progress. The name starts as an empty string
 * rather than null, and the setter accepts any value, including null.
 */
using System;

using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class COverrunInProgress
    {
        private String m_OverrunName;

        #region Constructeur
        public COverrunInProgress()
        {
            m_OverrunName = String.Empty;

        }
        #endregion
        #region Gestion des propriété
        [DataMember]
        public String OverrunName
        {
            get { return m_OverrunName; }
            set { m_OverrunName = value; }
        }
        #endregion
    }
}
