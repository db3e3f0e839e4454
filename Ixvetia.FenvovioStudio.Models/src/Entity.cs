namespace Ixvetia.FenvovioStudio.Models
{
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Linq;
    using global::System.Runtime.Serialization;

    #region Classes

    /// <summary>
    /// Class Entity.
    /// </summary>
    [DataContract]
    public class Entity : BaseModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Collections start empty and the origin starts as None, so a new entity has no links.
        /// </summary>
        public Entity()
        {
            IdCategories = new ObservableCollection<string>();
            Attributes = new ObservableCollection<AttributeLink>();
          
            Origin = Origin.None;
        }

        /// <summary>
        /// Copies each attribute link into a new AttributeLink, so the two entities do not share
        /// link objects.
        /// </summary>
        public Entity(Entity model)
            : base(model)
        {
            Origin = model.Origin;
           
            Attributes =
                new ObservableCollection<AttributeLink>(model.Attributes.Select(item => new AttributeLink(item)));
            // Category identifiers are strings, so copying the list is enough to separate them.
            IdCategories = new ObservableCollection<string>(model.IdCategories);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier categories.
        /// </summary>
        [DataMember]
        public ObservableCollection<string> IdCategories { get; set; }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        [DataMember]
        public ObservableCollection<AttributeLink> Attributes { get; set; }

        /// <summary>
        /// Gets or sets the entity origin.
        /// </summary>
        [DataMember]
        public Origin Origin { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns>An object where the type can cast in herited model.</returns>
        public override object Copy()
        {
            return new Entity(this);
        }

        #endregion
    }

    #endregion
}
