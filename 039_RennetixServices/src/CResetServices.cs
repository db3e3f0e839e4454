/*
 * Serializable value holding two lists of reset services, available and selected, and showing only
 * the available ones as text. Value joins each service's parameters with "+" and then joins the
 * services with ", ". ToFormattedString returns that text unchanged. The selected list is stored
 * and serialized but plays no part in the text.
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
        private List<IResetService> m_AvailableServices;
        private List<IResetService> m_SelectedServices;

        public CResetServices()
        {
            m_AvailableServices = new List<IResetService>();
            m_SelectedServices = new List<IResetService>();
        }

        /// <summary>
        /// Stores the passed list references as given rather than copying them, so later changes by
        /// the caller show up here, and null arguments are stored as null.
        /// </summary>
        public CResetServices(
            List<IResetService> AvailableServices,
            List<IResetService> SelectedServices)
        {
            m_AvailableServices = AvailableServices;
            m_SelectedServices = SelectedServices;
        }

        #region IValue Members

        /// <summary>
        /// This returns the available services, each service's parameters joined by "+" and the
        /// services joined by commas. It throws if AvailableValues has been set to null.
        /// </summary>
        public override string Value
        {
            get
            {
                // For services with parameters {"a","b"} and {"c"} this yields "a+b, c", and an
                // empty list yields "".
                return string.Join(", ", m_AvailableServices.ConvertAll(s => string.Join("+", s.ResetParameters)));
            }
        }

        /// <summary>
        /// Format and provider are ignored.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion

        #region IValue Members


        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        #endregion

        #region IResetServices Members

        [DataMember]
        public List<IResetService> AvailableValues
        {
            get
            {
                return m_AvailableServices;
            }
            set
            {
                m_AvailableServices = value;
            }
        }

        [DataMember]
        public List<IResetService> SelectedValues
        {
            get
            {
                return m_SelectedServices;
            }
            set
            {
                m_SelectedServices = value;
            }
        }

        #endregion
    }
}
