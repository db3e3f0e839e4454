/*
 * Gives the concrete template for variables, adding only a shared empty instance and a Copy built
 * on the base copy constructor.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// Template : Gabarit dimensionnel
    /// </summary>
    [DataContract]
    public class TemplateDimensionalVariable : TemplateDimensional
    {
        /// <summary>
        /// EmptyObject is named "None" and, through the base constructor, still lists the three
        /// default dimension ids.
        /// </summary>
        public static TemplateDimensionalVariable EmptyObject = new TemplateDimensionalVariable { Name = "None", Description = string.Empty };

        public TemplateDimensionalVariable() { }

        public TemplateDimensionalVariable(TemplateDimensionalVariable model) : base(model) { }

        public override object Copy()
        {
            return new TemplateDimensionalVariable(this);
        }
    }
}
