/*
 * Models a category node with child categories, an origin and an access modifier, plus a set of
 * well-known category ids. The default constructor clears ExternalKey, which BaseModel had set to
 * the new Id. Copying can keep or renew the Id, but it always starts the copy with no children and
 * marks it as public origin.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Category : BaseModel
    {
        #region Constructor
        public Category()
            : base()
        {
            // Overrides the Id-based ExternalKey set by BaseModel, so a new category starts with
            // an empty external key.
            this.ExternalKey = string.Empty;
            this.Children = new List<Category>();
            this.Origin = FenvovioStudio.Models.Origin.None;
            this.Modifier = AccessModifier.Public;
        }
        // Copy Constructor 
        public Category(Category model)
            : this(model, false)
        { }

        public Category(Category model, bool copyId)
            : base(model)
        {
            this.ExternalKey = model.ExternalKey;
            // Children are not copied: the copy starts with an empty list, whatever the source
            // holds.
            this.Children = new List<Category>();
            // The origin is not copied: every copy is marked Public, even when the source is None.
            this.Origin = FenvovioStudio.Models.Origin.Public;
            this.Name = model.Name;
            this.Description = model.Description;
            this.Modifier = model.Modifier;
            // When false, as for the one-argument constructor and Copy, the Id is the fresh GUID
            // from BaseModel; when true, the copy shares the source's Id.
            if (copyId)
            {
                this.Id = model.Id;
            }
        }
        #endregion

        #region Constants        
        public const string HierarchyMonitoringRemoteReadingCategoryId = "HIE/VISION/REMOTEREADING";
        public const string HierarchyMonitoringDisplay = "HIE/VISION";
        public const string HierarchyMonitoringDefault = "HIE/VISION/DEFAULT";
        public const string MonitoringRasDeviceCategoryId = "MONITORING/RASDEVICE";
        public const string ProfilsSettedId = "PROFIL/PROFILCOUNTINGPOINTSETTED";
        public static Category EmptyObject = new Category(); 
        #endregion

        #region Properties

        [DataMember]
        public List<Category> Children { get; set; }

        [DataMember]
        public Origin Origin { get; set; }

        [DataMember]
        public AccessModifier Modifier { get; set; }

        #endregion

        public override object Copy()
        {
            return new Category(this);
        }
    }
}
