/*
 * A data series described by a type string, a list of formulas and optional SerieOptions. The copy
 * constructor copies in depth, building a new Formula for each source formula, and copies Options
 * only when present. The nested enums define the over-aggregation periods and the series kinds;
 * SerieOptions uses SerieType.MinuteStats as its default target.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Serie
    {
        #region Constructor
        public Serie()
        {
            Formulas = new List<Formula>();
            Options = null;
        }

        /// <summary>
        /// model and model.Formulas must not be null, or Select throws. When model.Options is null,
        /// Options stays null because it is not assigned.
        /// </summary>
        public Serie(Serie model)
        {
            Type = model.Type;
            Formulas = model.Formulas.Select(item => new Formula(item)).ToList();
            if (model.Options != null)
            {
                Options = new SerieOptions(model.Options);
            }
        }
        #endregion

        #region Public properties
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public List<Formula> Formulas { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, a null Options is left out of the serialized output, and on
        /// reading an absent element leaves it null.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public SerieOptions Options { get; set; }
        #endregion

        #region Enums
        public enum OverAggregationPeriodType
        {
            Week = 0,
            Month = 1,
            Quarter = 2,
            Year = 3,
        }

        public enum SerieType
        {
            Unknown = 0,
            DailyStats = 1,
            MinuteStats = 2,
            Raw = 3,
        }
        #endregion
    }
}
