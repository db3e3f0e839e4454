/*
 * Models the use dimension, reporting the fixed DefaultId and the type name "Use", with no data of
 * its own.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class DimensionUse : Dimension
    {
        /// <summary>
        /// Second of the three default ids a new TemplateDimensional lists, after the fluid id.
        /// </summary>
        public const string DefaultId = "6ce47cb5-3078-43d9-905a-7e6d827b4039";

        public DimensionUse() { }

        public DimensionUse(DimensionUse model) : base(model) { }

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
                return "Use";
            }
        }

        /// <summary>
        /// The copy keeps Modifier and starts with an empty Children list.
        /// </summary>
        public override object Copy()
        {
            return new DimensionUse(this);
        }
    }
}
