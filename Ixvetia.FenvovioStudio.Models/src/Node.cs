namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class Node.
    /// </summary>
    [DataContract]
    public abstract class Node : BaseModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Every collection starts empty, so code in derived nodes can add items without null
        /// checks.
        /// </summary>
        protected Node()
        {
            IdCategories = new ObservableCollection<string>();
            Attributes = new ObservableCollection<AttributeLink>();
            IdEntities = new List<string>();
            IdVariables = new List<string>();
        }

        /// <summary>
        /// Categories, attributes and entity IDs are copied into new lists. Attribute links are
        /// shared by reference. The copy starts with an empty variable list.
        /// </summary>
        protected Node(Node node)
            : base(node)
        {
            IdCategories = new ObservableCollection<string>(node.IdCategories);
            Attributes = new ObservableCollection<AttributeLink>(node.Attributes);
            IdEntities = new List<string>(node.IdEntities);
            IdVariables = new List<string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier categories.
        /// </summary>
        /// <value>The identifier categories.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public ObservableCollection<string> IdCategories { get; set; }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        /// <value>The attributes.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public ObservableCollection<AttributeLink> Attributes { get; set; }

        /// <summary>
        /// Gets or sets the identifier entities.
        /// </summary>
        /// <value>The identifier entities.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<string> IdEntities { get; set; }

        /// <summary>
        /// Gets or sets the identifier variables.
        /// </summary>
        /// <value>The identifier variables.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<string> IdVariables { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Called when [deserialized].
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // With EmitDefaultValue false, empty collections are written as absent and come back
            // null. These checks turn them back into empty collections.
            if (Attributes == null)
            {
                Attributes = new ObservableCollection<AttributeLink>();
            }

            if (IdCategories == null)
            {
                IdCategories = new ObservableCollection<string>();
            }

            if (IdEntities == null)
            {
                IdEntities = new List<string>();
            }

            if (IdVariables == null)
            {
                IdVariables = new List<string>();
            }
        }

        /// <summary>
        /// Called when [serializing].
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            // Empty collections are set to null before writing so they are left out of the output.
            // This changes the live object until OnSerialized puts them back.
            if (Attributes != null && !Attributes.Any())
            {
                Attributes = null;
            }

            if (IdCategories != null && !IdCategories.Any())
            { 
                IdCategories = null;
            }

            if (IdEntities != null && !IdEntities.Any())
            {
                IdEntities = null;
            }

            if (IdVariables != null && !IdVariables.Any())
            {
                IdVariables = null;
            }
        }

        /// <summary>
        /// Called when [serialized].
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            // Restores the empty collections that were nulled before writing, so the object is
            // usable again after it is serialized.
            OnDeserialized(context);
        }

        #endregion
    }

    /// <summary>
    /// Class FunctionalNode.
    /// </summary>
    [DataContract]
    public class FunctionalNode : Node
    {
        #region Constructors and Destructors

        public FunctionalNode()
        {
        }

        public FunctionalNode(FunctionalNode model)
            : base(model)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns>An object where the type can cast in herited model.</returns>
        public override object Copy()
        {
            return new FunctionalNode(this);
        }

        #endregion
    }

    /// <summary>
    /// Class HierarchyNode.
    /// </summary>
    [DataContract]
    public class HierarchyNode : Node
    {
        /// <summary>
        /// Shared placeholder named "None" for when no hierarchy node is chosen. It is mutable and
        /// static.
        /// </summary>
        public static HierarchyNode EmptyObject = new HierarchyNode { Name = "None" };
        #region Constructors and Destructors

        public HierarchyNode()
        {
           
            Children = new List<HierarchyNode>();
            IdFunctionalNodes = new List<string>();
            IdRoles = new ObservableCollection<string>();
            IdCalendars = new List<string>();
        }

        /// <summary>
        /// Child nodes are shared by reference. The copy gets a new list that holds the same
        /// HierarchyNode objects.
        /// </summary>
        public HierarchyNode(HierarchyNode node)
            : base(node)
        {
            IdRoles = new ObservableCollection<string>(node.IdRoles);
            IdFunctionalNodes = new List<string>(node.IdFunctionalNodes);
            Children = new List<HierarchyNode>(node.Children);
            IdCalendars = new List<string>(node.IdCalendars);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<HierarchyNode> Children { get; set; }

        /// <summary>
        /// Gets or sets the functional node weighting links.
        /// </summary>
        /// <value>The functional node weighting links.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<WeightingLink> FunctionalNodeWeightingLinks { get; set; }

        /// <summary>
        /// Gets or sets the identifier functional nodes.
        /// </summary>
        /// <value>The identifier functional nodes.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<string> IdFunctionalNodes { get; set; }

        /// <summary>
        /// Gets or sets the identifier roles.
        /// </summary>
        /// <value>The identifier roles.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public ObservableCollection<string> IdRoles { get; set; }

        /// <summary>
        /// Gets or sets the identifier calendars.
        /// </summary>
        /// <value>The identifier calendars.</value>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<string> IdCalendars { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Called when [deserialized].
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        internal new void OnDeserialized(StreamingContext context)
        {
            // Runs the base null-restoring step first, because this method hides the base one
            // rather than overriding it.
            base.OnDeserialized(context);
            if (Children == null)
            {
                Children = new List<HierarchyNode>();
            }
            if (IdFunctionalNodes == null)
            {
                IdFunctionalNodes = new List<string>();
            }

            // Older data stored weighting links. Their functional node IDs are moved into
            // IdFunctionalNodes with duplicates removed, and the links are then dropped, so they
            // are never written back.
            if (FunctionalNodeWeightingLinks != null)
            {
                IdFunctionalNodes.AddRange(FunctionalNodeWeightingLinks.Select(item => item.IdFunctionalNode));
                // Distinct keeps the first occurrence of each ID. For example, [A, B] plus the
                // links [B, C] gives [A, B, C].
                IdFunctionalNodes = IdFunctionalNodes.Distinct().ToList();
                FunctionalNodeWeightingLinks = null;
            }

            if (IdRoles == null)
            {
                IdRoles = new ObservableCollection<string>();
            }

            if (IdCalendars == null)
            {
                IdCalendars = new List<string>();
            }
        }

        /// <summary>
        /// Called when [serializing].
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerializing]
        internal new void OnSerializing(StreamingContext context)
        {
            // Calls the hidden base hook explicitly so the inherited collections are nulled as
            // well.
            base.OnSerializing(context);
            if (Children != null && !Children.Any())
            {
                Children = null;
            }

            if (IdFunctionalNodes != null && !IdFunctionalNodes.Any())
            {
                IdFunctionalNodes = null;
            }

            if (IdRoles != null && !IdRoles.Any())
            {
                IdRoles = null;
            }
        }

        /// <summary>
        /// Called when [serialized].
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerialized]
        internal new void OnSerialized(StreamingContext context)
        {
            // Restores the collections for both this class and the base, because this
            // OnDeserialized calls the base one.
            OnDeserialized(context);
        }

        /// <summary>
        ///     Copiers cet instance
        /// </summary>
        /// <returns>An object where the type can cast in herited model</returns>
        public override object Copy()
        {
            return new HierarchyNode(this);
        }

        #endregion
    }

    /// <summary>
    /// Class WeightingLink.
    /// </summary>
    [DataContract]
    public class WeightingLink
    {
        #region Constructors and Destructors

        /// <summary>
        /// An empty identifier is used instead of null.
        /// </summary>
        public WeightingLink()
            : this(string.Empty)
        {
        }

        public WeightingLink(string idFunctionalNode)
        {
            IdFunctionalNode = idFunctionalNode;
        }

        public WeightingLink(WeightingLink model)
            : this(model.IdFunctionalNode)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier functional node.
        /// </summary>
        /// <value>The identifier functional node.</value>
        [DataMember]
        public string IdFunctionalNode { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <returns>An object where the type can cast in herited model.</returns>
        public object Copy()
        {
            return new WeightingLink(this);
        }

        #endregion
    }
}
