/*
 * Records whether a product is available, as one of two SwitchProductAvailability values,
 * alongside the list of both choices, for DataContract serialization. Construction starts the
 * value at Available and builds the list. Each list entry pairs the enum integer with a string id
 * made from the prefix and the member name. The property setter stores any value given without
 * checking it. Value, the formatted string and the unit are always empty, so callers read
 * ProductAvailability.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchProductAvailability : CCfgSectionContentBase, ISwitchProductAvailability
    {
        private SwitchProductAvailability m_ProductAvailability;
        /// <summary>
        /// For example, NotAvailable yields the id "SwitchProductAvailability_NotAvailable".
        /// </summary>
        protected const string SwitchProductAvailabilityStr = "SwitchProductAvailability_";

        public CSwitchProductAvailability()
        {
            m_ProductAvailability = SwitchProductAvailability.Available;
            AssignAvailableProductAvailability();
        }

        #region ISwitchProductAvailability Members
        /// <summary>
        /// CurrentProductAvailability
        /// </summary>
        [DataMember]
        public SwitchProductAvailability ProductAvailability
        {
            get { return m_ProductAvailability; }
            set { m_ProductAvailability = value; }
        }

        /// <summary>
        /// AvailableProductAvailability
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableProductAvailability { get; set; }

        /// <summary>
        /// AssignAvailableSwitchProductAvailability
        /// </summary>
        public void AssignAvailableProductAvailability()
        {
            // Assigns a new two-entry list each time, Available first, so calling it again
            // discards any earlier list.
            AvailableProductAvailability = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchProductAvailability.Available,
                    EnumStringId = SwitchProductAvailabilityStr + SwitchProductAvailability.Available.ToString() },
                new EnumValue {
                    Value = (int)SwitchProductAvailability.NotAvailable,
                    EnumStringId = SwitchProductAvailabilityStr + SwitchProductAvailability.NotAvailable.ToString() } };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty for any culture; the state is in ProductAvailability.
            get { return string.Empty.ToString(CultureInfo.InvariantCulture); }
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
