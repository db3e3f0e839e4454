using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Defines the value provider of type <see cref="CalculatedPointFormula"/>.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(AlarmDetectionCalculatedPointFormula))]
    public class CalculatedPointFormula : ValueProvider {
        /// <summary>
        /// List of series.
        /// </summary>
        [DataMember]
        public List<Serie> Series { get; set; }
        
        /// <summary>
        /// Builds a new instance of the class <see cref="CalculatedPointFormula"/>.
        /// </summary>
        public CalculatedPointFormula() {
            // Series starts as an empty list, not null, so the copy constructor can read it with
            // Select.
            Series = new List<Serie>();
        }

        /// <summary>
        /// Builds a new instance of the class <see cref="CalculatedPointFormula"/>.
        /// </summary>
        /// <param name="model">Model to copy from</param>
        public CalculatedPointFormula(CalculatedPointFormula model) {
            // Each Serie is copied through its copy constructor, so the lists are independent. A
            // null Series on the model throws.
            Series = model.Series.Select(item => new Serie(item)).ToList();
        }

        /// <summary>
        /// Visitor accesses method relative to type CalculatedPointFormula.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        /// <param name="parameters">Optional parameters</param>
        public override object Accept(IValueProviderVisitor visitor, object parameters = null) {
            // Dispatches to the visitor overload for this type. Subclasses override this method to
            // reach their own overload.
            return visitor.VisitCalculatedPointFormula(this, parameters);
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public override object Copy() {
            // The copy is created with the CalculatedPointFormula constructor, so subclasses must
            // override Copy to keep their own type.
            return new CalculatedPointFormula(this);
        }
    }
}
