/*
 * Serializable role model that carries a name string and a list of Right entries. It copies itself
 * deeply, so each Right in a copy is a new instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Role : BaseModel
    {
        #region Constructor

        public Role()
        {
            // Uses an empty string rather than null, and an empty rights list, so a new role can
            // be used at once.
            NameRoleDNN = String.Empty;
            Right = new List<Right>();
        }

        /// <summary>
        /// Each Right is copied in order into a new list; a null list or a null entry throws.
        /// </summary>
        public Role(Role model)
            : base(model)
        {
            NameRoleDNN = model.NameRoleDNN;
            List<Right> rights = new List<Right>();
            model.Right.ForEach(
                (right) =>
                    {
                        rights.Add(right.Copy() as Right);
                    });
            Right = rights;
        }
        #endregion

        #region Property(ies)
        [DataMember]
        public string NameRoleDNN { get; set; }

        [DataMember]
        public List<Right> Right { get; set; }
        #endregion

        #region IModel members
       
        public override object Copy()
        {
            return new Role(this);
        }
        #endregion
    }
}
