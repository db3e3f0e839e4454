/*
 * Holds a product-ready flag using the SwitchProductAvailability enum, with Available and
 * NotAvailable as its two offered choices, for DataContract serialization. The constructor sets
 * Available and fills the choice list. The prefix text here is the same as
 * CSwitchProductAvailability's, so this class produces the same string ids as that class. Value,
 * the formatted string and the unit are always empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSwitchReady : CCfgSectionContentBase, ISwitchReady
    {
        private SwitchProductAvailability m_ProductReady;
        /// <summary>
        /// For example, Available yields "SwitchProductAvailability_Available", the same id that
        /// CSwitchProductAvailability builds for that member.
        /// </summary>
        protected const string SwitchProductReadyStr = "SwitchProductAvailability_";

        public CSwitchReady()
        {
            m_ProductReady = SwitchProductAvailability.Available;
            AssignAvailableProductReady();
        }

        #region ISwitchReady Members

        /// <summary>
        /// CurrentProductReady
        /// </summary>
        [DataMember]
        public SwitchProductAvailability ProductReady
        {
            get { return m_ProductReady; }
            set { m_ProductReady = value; }
        }

        /// <summary>
        /// AvailableProductReady
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableProductReady { get; set; }

        /// <summary>
        /// AssignAvailableSwitchProductReady
        /// </summary>
        public void AssignAvailableProductReady()
        {
            // Builds a fresh list on each call: Available first, then NotAvailable, each with the
            // enum's integer as Value.
            AvailableProductReady = new List<EnumValue> {
                new EnumValue {
                    Value = (int)SwitchProductAvailability.Available,
                    EnumStringId = SwitchProductReadyStr + SwitchProductAvailability.Available.ToString() },
                new EnumValue {
                    Value = (int)SwitchProductAvailability.NotAvailable,
                    EnumStringId = SwitchProductReadyStr + SwitchProductAvailability.NotAvailable.ToString() } };
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            // Always empty; readiness is read from ProductReady.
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
