/*
 * Options for a series: a sampling period, a target series name and an optional over-aggregation
 * period. The data contract serializer writes the nullable TimeSpan and enum properties directly.
 * The XML serializer skips them and uses string shadow properties instead, which convert the
 * period to an XML duration and the enum to its name.
 */
using Ixvetia.Common.Misc.Extensions;
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class SerieOptions
    {
        #region Constructor
        private const int DEFAULT_PERIOD = 1;
        private static readonly string DEFAULT_TARGET_SERIE = Serie.SerieType.MinuteStats.ToString();

        /// <summary>
        /// Defaults are a 1-minute period and the target "MinuteStats", taken from
        /// Serie.SerieType.MinuteStats.ToString().
        /// </summary>
        public SerieOptions()
        {
            Period = TimeSpan.FromMinutes(DEFAULT_PERIOD);
            TargetSerie = DEFAULT_TARGET_SERIE;
        }

        /// <summary>
        /// A null model leaves every property null; the defaults of the parameterless constructor
        /// are not applied.
        /// </summary>
        public SerieOptions(SerieOptions model)
        {
            if (model != null)
            {
                Period = model.Period;
                TargetSerie = model.TargetSerie;
                OverAggregation = model.OverAggregation;
            }
        }
        #endregion

        #region Public properties
        [DataMember]
        [XmlIgnore]
        public TimeSpan? Period { get; set; }

        [DataMember]
        public string TargetSerie { get; set; }

        [XmlIgnore]
        [DataMember]
        public Serie.OverAggregationPeriodType? OverAggregation { get; set; }

        /// <summary>
        /// Lacks DataMember, so only XmlSerializer uses it. Null on write means the element is left
        /// out; a null value on read leaves OverAggregation unchanged, and any other string is
        /// parsed by the ToEnum extension.
        /// </summary>
        [XmlElement("OverAggregation")]
        public string XmlOverAggregation
        {
            get
            {
                string result = null;
                if (OverAggregation.HasValue)
                {
                    result = OverAggregation.Value.ToString();
                }
                return result;
            }
            set
            {
                if (value != null)
                {
                    OverAggregation = value.ToEnum<Serie.OverAggregationPeriodType>();
                }
            }
        }

        /// <summary>
        /// XmlConvert writes an ISO 8601 duration, e.g. a 1-minute period becomes "PT1M". On read,
        /// a null value keeps the current Period, and a malformed string makes
        /// XmlConvert.ToTimeSpan throw a FormatException.
        /// </summary>
        [XmlElement("Period")]
        public string XmlPeriod
        {
            get
            {
                string result = null;
                if (Period.HasValue)
                {
                    result = XmlConvert.ToString(Period.Value);
                }
                return result;
            }
            set
            {
                if (value != null)
                {
                    Period = XmlConvert.ToTimeSpan(value);
                }
            }
        }
        #endregion
    }
}
