/*
 * Holds the multi-tariff configuration section: the tariffs, the tariff time slots, a tariff
 * count, a flag for name support, and the selected tariff source with its allowed options. The
 * constructor gives both lists empty instances and fills the source options. The section carries
 * no single value: Value and ToFormattedString give an empty string, and the default unit is
 * empty.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class CSectionContentMultiTariff : CCfgSectionContentBase
    {
        #region Constructors

        public CSectionContentMultiTariff()
            : base()
        {
            // Both lists start empty rather than null, so callers can add tariffs and slots
            // straight away.
            this.Tariffs = new List<CCfgTariff>();
            this.TariffTimeSlots = new List<CCfgTariffTimeSlot>();
            // A virtual call from the constructor: an override in a derived class runs before that
            // class's own constructor body.
            this.AssignAvailableTariffSources();
        }

        #endregion

        /// <summary>
        /// Gets or Seta the Tariffs
        /// </summary>
        [DataMember]
        public IList<CCfgTariff> Tariffs
        {
            get;
            set;
        }

        [DataMember]
        public bool IsNameSupported
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets Count
        /// </summary>
        [DataMember]
        public int Count
        {
            // Count is stored on its own and is not computed from Tariffs.
            get;
            set;
        }

        [DataMember]
        public TariffSource Source
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableSources
        {
            get;
            set;
        }

        [DataMember]
        public IList<CCfgTariffTimeSlot> TariffTimeSlots
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the CSectionContentMultiTariff value as a string.
        /// </summary>
        /// <value>
        /// string that represents the value.
        /// </value>
        public override string Value
        {
            get
            {
                string returnedValue = string.Empty;
                // ToString with a provider returns the empty string unchanged, so Value is always
                // empty.
                return returnedValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }

        /// <summary>
        /// Retrun the default unit
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Replaces AvailableSources with three entries in this order: NotUsed, Inputs and COM.
        /// Each id is the TariffSource_ prefix plus the member name, e.g. TariffSource_COM.
        /// </summary>
        public virtual void AssignAvailableTariffSources()
        {
            this.AvailableSources = new List<EnumValue>();
            this.AvailableSources.Add(new EnumValue { Value = Convert.ToInt32(TariffSource.NotUsed), EnumStringId = SourceType + TariffSource.NotUsed.ToString() });
            this.AvailableSources.Add(new EnumValue { Value = Convert.ToInt32(TariffSource.Inputs), EnumStringId = SourceType + TariffSource.Inputs.ToString() });
            this.AvailableSources.Add(new EnumValue { Value = Convert.ToInt32(TariffSource.COM), EnumStringId = SourceType + TariffSource.COM.ToString() });
        }
        /// <summary>
        /// Being a const, this prefix already has its value when the base constructor triggers the
        /// call above.
        /// </summary>
        private const string SourceType = "TariffSource_" ;

    }
}
