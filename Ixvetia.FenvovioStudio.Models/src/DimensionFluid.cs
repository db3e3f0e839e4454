/*
 * Models the fluid dimension: it reports the fixed DefaultId and the type name "Fluid", and adds a
 * unit id that its copy constructor carries over.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class DimensionFluid : Dimension
    {
        /// <summary>
        /// TemplateDimensional puts this id first in the IdDimensions list of every new template.
        /// </summary>
        public const string DefaultId = "d88cbd91-c4e6-4c80-a02e-ecff801a435f";

        public DimensionFluid() { }
        public DimensionFluid(DimensionFluid model) : base(model)
        {
            IdUnit = model.IdUnit;
        }

        public override string IdDefault
        {
            get
            {
                return DefaultId;
            }
        }

        [DataMember]
        public string IdUnit { get; set; }

        public override string DimensionType
        {
            get
            {
                return "Fluid";
            }
        }

        /// <summary>
        /// Goes through the copy constructor, so the copy keeps Modifier and IdUnit but gets an
        /// empty Children list from the Dimension base.
        /// </summary>
        public override object Copy()
        {
            return new DimensionFluid(this);
        }
    }
}
