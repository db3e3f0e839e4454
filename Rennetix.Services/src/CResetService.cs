/*
 * Names one reset service by the list of parameter names it resets. The constructor starts with an
 * empty list, and the setter replaces it with the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CResetService : IResetService
    {
        #region Variables
        private List<String> m_ResetParameters;
        #endregion

        #region Constructors
        public CResetService()
        {
            m_ResetParameters = new List<String>();
        }
        #endregion
        #region Properties
        [DataMember]
        public List<String> ResetParameters
        {
            get { return m_ResetParameters; }
            set { m_ResetParameters = value; }
        }
        #endregion

    }
}
