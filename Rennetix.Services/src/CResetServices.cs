/*
 * Holds the reset services a device offers alongside the ones chosen from them, as a serializable
 * CValue. The default constructor starts both lists empty. The second constructor stores the lists
 * it is given, so the caller's later changes to them appear here. AvailableValues and
 * SelectedValues read and write those same two lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CResetServices : CValue, IResetServices
    {
        #region Variables
        private List<IResetService> m_AvailableServices;
        private List<IResetService> m_SelectedServices;
        #endregion

        #region Constructors
        public CResetServices()
        {
            m_AvailableServices = new List<IResetService>();
            m_SelectedServices = new List<IResetService>();
        }
        public CResetServices(List<IResetService> AvailableServices, List<IResetService> SelectedServices)
        {
            m_AvailableServices = AvailableServices;
            m_SelectedServices = SelectedServices;
        }
        #endregion

        #region Implementation of CValue
        /// <summary>
        /// Example: available services with parameters ["I","V"] and ["E"] give "I+V, E". Every
        /// service's ResetParameters must be non-null, because string.Join throws on a null
        /// sequence.
        /// </summary>
        public override string Value
        {
            // Only the available list feeds Value: each service's parameters joined by "+",
            // the services joined by commas.
            get { return string.Join(", ", m_AvailableServices.ConvertAll(s => string.Join("+", s.ResetParameters))); }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
        #endregion

        #region Implementation Data Member
        [DataMember]
        public List<IResetService> AvailableValues
        {
            get { return m_AvailableServices; }
            set { m_AvailableServices = value; }
        }
        [DataMember]
        public List<IResetService> SelectedValues
        {
            get { return m_SelectedServices; }
            set { m_SelectedServices = value; }
        }
        #endregion
    }
}
