/*
 * Groups periods under a named model with exception group ids and a display color. New instances
 * default to white. The copy gets new lists that hold the same Period objects and id strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class PeriodBase : BaseModel
    {
        #region Constantes
        private const string DefaultPeriodColor = "#FFFFFF";

        #endregion

        #region Constructor
        public PeriodBase()
            : base()
        {
            Periods = new List<Period>();
            ExceptionGroupsId = new List<string>();
            // The default is the hex string "#FFFFFF", so a new period base always has a color
            // value.
            Color = DefaultPeriodColor;
        }
        // Copy Constructor 
        public PeriodBase(PeriodBase model)
            : base(model)
        {
            // Shallow: the copy's list holds the same Period objects as the source, so changing a
            // period is seen by both.
            Periods = new List<Period>(model.Periods);
            ExceptionGroupsId = new List<string>(model.ExceptionGroupsId);
            Color = model.Color;
        }

        #endregion

        #region Properties

        [DataMember]
        public List<Period> Periods { get; set; }
        [DataMember]
        public List<string> ExceptionGroupsId { get; set; }
        /// <summary>
        /// A null Color is left out of the serialized output; one that is present round-trips
        /// unchanged.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue=false)]
        public string Color { get; set; }
        #endregion

        public override object Copy()
        {
            return new PeriodBase(this);
        }
    }
}
