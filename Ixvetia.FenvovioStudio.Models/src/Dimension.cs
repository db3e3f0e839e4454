/*
 * Serves as the abstract base of the dimension models: each subclass supplies a fixed default id
 * and a type name, while the base keeps an access modifier and a list of child dimensions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public abstract class Dimension : BaseModel
    {
        public abstract string IdDefault { get; }

        public abstract string DimensionType { get; }

        protected Dimension()
        {
            Modifier = AccessModifier.ProtectedReadable;
            Children = new List<Dimension>();
        }
        /// <summary>
        /// The copy keeps Modifier but starts Children empty, so child dimensions of model are not
        /// carried into the copy.
        /// </summary>
        protected Dimension(Dimension model) : base(model)
        {
            Modifier = model.Modifier;
            Children = new List<Dimension>();
        }

        [DataMember]
        public AccessModifier Modifier { get; set; }

        [DataMember]
        public List<Dimension> Children { get; internal set; }

        /// <summary>
        /// Returns null here; DimensionFluid, DimensionUse and DimensionObservationClass override
        /// it with their own copy constructors.
        /// </summary>
        public override object Copy()
        {
            return null;
        }
    }
}
