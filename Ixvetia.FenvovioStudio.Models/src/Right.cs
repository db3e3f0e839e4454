/*
 * Serializable access right that combines a right type, an allow flag, a recursion flag and
 * attached-object settings, with public defaults and a copy constructor.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Right
    {
        #region Constant
        /// <summary>
        /// The defaults deny: View only, not allowed, not recursive and not applied to attached
        /// objects.
        /// </summary>
        public const bool DefaultAllow = false;
        public const bool DefaultRecursive = false;
        public const bool DefaultApplyToAttachedObjects = false;
        public const RightType DefaultRightType = RightType.View;
        #endregion

        #region Constructor
        /// <summary>
        /// AttachedObjectsType has no matching public constant and always starts as Variable.
        /// </summary>
        public Right()
        {
            RightType = Right.DefaultRightType;
            Allow = Right.DefaultAllow;
            Recursive = Right.DefaultRecursive;
            ApplyToAttachedObjects = Right.DefaultApplyToAttachedObjects;
            AttachedObjectsType = RoleObjectType.Variable;
        }

        /// <summary>
        /// All five members are bools or enums, so copying the values gives a copy that shares
        /// nothing with the model.
        /// </summary>
        public Right(Right model)
        {
            RightType = model.RightType;
            Allow = model.Allow;
            Recursive = model.Recursive;
            ApplyToAttachedObjects = model.ApplyToAttachedObjects;
            AttachedObjectsType = model.AttachedObjectsType;
        }

        #endregion

        #region DataMember(s)
        [DataMember]
        public RightType RightType { get; set; }

        [DataMember]
        public bool Allow { get; set; }

        [DataMember]
        public bool Recursive { get; set; }

        [DataMember]
        public bool ApplyToAttachedObjects { get; set; }

        [DataMember]
        public RoleObjectType AttachedObjectsType { get; set; }
        #endregion

        #region IModel members
        
        /// <summary>
        /// Role's copy constructor casts the returned object back to Right for each entry.
        /// </summary>
        public object Copy()
        {
            return new Right(this);
        }
        #endregion
    }
}
