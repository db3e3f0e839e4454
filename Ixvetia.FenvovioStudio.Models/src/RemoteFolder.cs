/*
 * Serializable folder reference that holds only a name and copies itself through its copy
 * constructor.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class RemoteFolder
    {
        #region Constructor

        public RemoteFolder()
        {
        }

        public RemoteFolder(RemoteFolder model)
        {
            Name = model.Name;
        }

        #endregion

        #region DataMember

        [DataMember]
        public string Name { get; set; }

        #endregion

        #region IModel methods

        /// <summary>
        /// Not an override, since RemoteFolder has no base model; RemoteServer casts the returned
        /// object back to RemoteFolder.
        /// </summary>
        public object Copy()
        {
            return new RemoteFolder(this);
        }
        #endregion
    }
}
