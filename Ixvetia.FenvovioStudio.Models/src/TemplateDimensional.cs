/*
 * Describes a template as an access modifier, a list of dimension ids and an observable list of
 * category ids; a new template starts public and already lists the three default dimensions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// Template : Gabarit dimensionnel
    /// </summary>
    [DataContract]
    public abstract class TemplateDimensional : BaseModel
    {
        /// <summary>
        /// IdDimensions is filled in the order fluid, use, observation class, so a fresh template
        /// holds exactly these three ids.
        /// </summary>
        protected TemplateDimensional()
        {
            Modifier = AccessModifier.Public;
            IdDimensions = new List<string>();
            IdCategories = new ObservableCollection<string>();
            IdDimensions.Add(DimensionFluid.DefaultId);
            IdDimensions.Add(DimensionUse.DefaultId);
            IdDimensions.Add(DimensionObservationClass.DefaultId);
        }
        protected TemplateDimensional(TemplateDimensional model) : base(model)
        {
            Modifier = model.Modifier;
            // Select(item => item) only enumerates the source, so the new list holds the same ids
            // in the same order.
            IdDimensions = new List<string>(model.IdDimensions.Select(item => item));

            IdCategories = new ObservableCollection<string>(model.IdCategories);
        }

        [DataMember]
        public AccessModifier Modifier { get; set; }
        /// <summary>
        /// Both lists have internal setters, so outside code can change their content but not
        /// replace them.
        /// </summary>
        [DataMember]
        public List<string> IdDimensions
        {
            get; internal set;
        }

        [DataMember]
        public ObservableCollection<string> IdCategories
        {
            get; internal set;
        }
    }
}
