/*
 * Single flag value telling whether to do the job; it is true after the parameterless constructor
 * and set from a bool or from text otherwise.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class COneShot : CValue
                          , IOneShot
    {
        #region constructors

        public COneShot()
        {
        }

        public COneShot(bool do_the_job)
        {
            m_do_the_job = do_the_job;
        }

        public COneShot(string do_the_job)
        {
            // Only the exact text "1" yields true, so unlike the parameterless constructor, empty
            // or null text gives false.
            if (do_the_job == "1")
                m_do_the_job = true;
            else
                m_do_the_job = false;
        }
        #endregion

        #region properties

        /// <summary>
        /// The true initializer matters only for the parameterless constructor, since both other
        /// constructors overwrite it.
        /// </summary>
        private bool m_do_the_job = true;

        [DataMember]
        public bool DoTheJob
        {
            get { return m_do_the_job; }
            set { m_do_the_job = value; }
        }

        public override string Value
        {
            get { return m_do_the_job.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        #endregion
    }
}
