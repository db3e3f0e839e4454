/*
 * Gives every model a string Id, an ExternalKey, a Name and a Description, and raises property
 * change notices through NotificationModel when any of these changes. Both constructors assign a
 * new GUID as the Id and mirror it into ExternalKey, so copies never share the source's identity.
 * A static list of known types is computed once and handed to the data contract serializer, so
 * derived models can be serialized as BaseModel. Subclasses must implement Copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    [KnownType("GetKnownTypes")]
    public abstract class BaseModel : NotificationModel
    {
        #region Constructor
        protected BaseModel()
        {
            // ExternalKey starts equal to Id; subclasses such as Category may overwrite it
            // afterwards.
            Id = Guid.NewGuid().ToString();
            ExternalKey = Id;
            Name = string.Empty;
            Description = string.Empty;
        }
        // Copy Constructor 
        protected BaseModel(BaseModel model)
        {
            // The copy constructor does not take model.Id: a copy gets a new GUID and an
            // ExternalKey equal to it, and only Name and Description are carried over.
            Id = Guid.NewGuid().ToString();
            ExternalKey = Id;
            Name = model.Name;
            Description = model.Description;
        }

        #endregion

        #region Properties

        private string _id;
        [DataMember]
        public string Id
        {
            get { return _id; }
            set 
            {
                // A notice is raised only on a real change, so assigning the same string again
                // does not fire PropertyChanged.
                if (value != _id)
                {
                    _id = value;
                    RaisePropertyChanged(() => Id);
                }
            }
        }
        private string _externalKey;
        [DataMember]
        public string ExternalKey
        {
            get { return _externalKey; }
            set
            {
                if (value != _externalKey)
                {
                    _externalKey = value;
                    RaisePropertyChanged(() => ExternalKey);
                }
            }
        }
        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        private string _description;
        /// <summary>
        /// A null Description is left out of the serialized output, and a payload without it is
        /// still accepted.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Computed once, when the type is initialized, and reused by every serialization through
        /// GetKnownTypes.
        /// </summary>
        private static IList<Type> s_knownsTypes = TypeExtension.GetKnownTypes(typeof(BaseModel));
        
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Named by the KnownType attribute above, so the data contract serializer calls this to
        /// learn which derived types may appear.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypes()
        {
            return s_knownsTypes;
        }
        #endregion
        public abstract object Copy();
    }
}
