/*
 * Models the observation-class dimension, reporting the fixed DefaultId and the type name
 * "ObservationClass", with no data of its own.
 */
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class DimensionObservationClass : Dimension
    {
        /// <summary>
        /// Third of the default ids that TemplateDimensional puts into each new template's
        /// IdDimensions.
        /// </summary>
        public const string DefaultId = "c6f5ae85-bbb0-4944-a6e1-c57a29a7edbf";

        public DimensionObservationClass() { }

        public DimensionObservationClass(DimensionObservationClass model) : base(model) { }

        public override string IdDefault
        {
            get
            {
                return DefaultId;
            }
        }

        public override string DimensionType
        {
            get
            {
                return "ObservationClass";
            }
        }

        /// <summary>
        /// The copy keeps Modifier; Children starts empty, as the Dimension copy constructor sets
        /// it.
        /// </summary>
        public override object Copy()
        {
            return new DimensionObservationClass(this);
        }
    }
}
