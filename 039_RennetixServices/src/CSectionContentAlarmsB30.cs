/*
 * Configuration section holding a list of CAlarmB30 alarms, which may be any of their subclasses.
 * The constructor replaces the null list with an empty one. As a CValue, the section shows no
 * text: Value is always empty, formatting returns Value, and DefaultUnit is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentAlarmsB30 : CCfgSectionContentBase
    {
        #region members
        private IList<CAlarmB30> m_alarms;
        #endregion

        #region ctor
        public CSectionContentAlarmsB30() : base()
        {
            // Runs after the base constructor has created the ValidationManager and dependency
            // dictionary.
            Alarms = new List<CAlarmB30>();
        }
        #endregion

        #region public properties
        [DataMember]
        public IList<CAlarmB30> Alarms
        {
            get
            {
                return m_alarms;
            }
            set
            {
                m_alarms = value;
            }
        }

        /// <summary>
        /// Calling ToString with a format provider on an empty string returns that same empty
        /// string, so Value is always empty.
        /// </summary>
        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        // Override to avoid never displayed string from back-end
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores both format and provider and returns the empty Value.
            return this.Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
 
        }

        #endregion

      
    }
}
