/*
 * Serializable configuration section for RCM significant-variation events, with an event
 * activation setting, a stream period, and a filter gain and triggering offset for each of Idn and
 * Ipe. InitializeValidation runs the base setup first and then registers one range rule for each
 * of the four numeric properties, so those rules exist only after it has run. The gains are
 * bounded by 0 and 100 and the offsets by 0 and 65535. Value is always empty and is what
 * ToFormattedString returns.
 */
using System;
using System.Globalization;
using System.Linq;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentRCMSignificantVariationA80 : CCfgSectionContentBase, ICfgSectionContentRCMSignificantVariation
	{
        #region Constructor

        public CSectionContentRCMSignificantVariationA80()
        {
            ValidationManager validationManager = new ValidationManager();
        }

        public override void InitializeValidation()
        {
            // The base setup runs before the four rules are added, since ValidationManager is not
            // declared in this class and the calls below rely on it.
            base.InitializeValidation();

            // Each rule names its property through a lambda and gives a validator with the lower
            // and upper bound, a rule key, and the same two bounds again as strings; for this gain
            // that list is {"0", "100"}.
            ValidationManager.SetRuleFor<int>(
                () => IdnSignificantVariationFilterGain,
                new RangeValidator<int>(
                    0, 100),
                "RCMSignificantVariationFilterGainRangeValidation",
                (new int[] { 0, 100 }).Select(i => i.ToString()).ToList());

            // Offsets get the wider bounds 0 and 65535 under their own rule key, with the string
            // list {"0", "65535"}.
            ValidationManager.SetRuleFor<int>(
                () => IdnSignificantVariationTriggeringOffset,
                new RangeValidator<int>(
                    0, 65535),
                "RCMSignificantVariationTriggeringOffsetRangeValidation",
                (new int[] { 0, 65535 }).Select(i => i.ToString()).ToList());

            // The Ipe rules reuse the rule keys of the Idn ones, so a failure on either gain
            // reports under the same key and cannot be told apart by key alone.
            ValidationManager.SetRuleFor<int>(
                () => IpeSignificantVariationFilterGain,
                new RangeValidator<int>(
                    0, 100),
                "RCMSignificantVariationFilterGainRangeValidation",
                (new int[] { 0, 100 }).Select(i => i.ToString()).ToList());

            ValidationManager.SetRuleFor<int>(
                () => IpeSignificantVariationTriggeringOffset,
                new RangeValidator<int>(
                    0, 65535),
                "RCMSignificantVariationTriggeringOffsetRangeValidation",
                (new int[] { 0, 65535 }).Select(i => i.ToString()).ToList());

        }

        #endregion

        #region ICfgSectionContentRCMSignificantVariation Members

        /// <summary>
        /// RCMSignificantVariationEventActivation
        /// </summary>
        [DataMember]
        public RCMSignificantVariationEventActivation SignificantVariationEventActivation
        {
            get;
            set;
        }

        /// <summary>
        /// RCMAverageStreamPeriod
        /// </summary>
        [DataMember]
        public RCMAverageStreamPeriod StreamPeriodSignificantVariationEvent
        {
            get;
            set;
        }

        /// <summary>
        /// IdnSignificantVariationFilterGain
        /// </summary>
        [DataMember]
        public int IdnSignificantVariationFilterGain
        {
            get;
            set;
        }

        /// <summary>
        /// IdnSignificantVariationTriggeringOffset
        /// </summary>
        [DataMember]
        public int IdnSignificantVariationTriggeringOffset
        {
            get;
            set;
        }

        /// <summary>
        /// IpeSignificantVariationFilterGain
        /// </summary>
        [DataMember]
        public int IpeSignificantVariationFilterGain
        {
            get;
            set;
        }

        /// <summary>
        /// IpeSignificantVariationTriggeringOffset
        /// </summary>
        [DataMember]
        public int IpeSignificantVariationTriggeringOffset
        {
            get;
            set;
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            get
            {
                string sResult = string.Empty;
                return sResult.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        #endregion

        public override string DefaultUnit { get { return ""; } }
    }
}
