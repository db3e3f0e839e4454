/*
 * Serializable local server model that adds a site name to BaseModel and can copy itself through
 * its copy constructor.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class LocalServer : BaseModel
    {
        #region constructors

        public LocalServer()
        {
        }

        /// <summary>
        /// The model must not be null; BaseModel copies its own members, then the site name string
        /// is copied.
        /// </summary>
        public LocalServer(LocalServer model)
            : base(model)
        {
            SiteName = model.SiteName;
        }

        #endregion

        #region properties

        [DataMember]
        public string SiteName
        {
            get;
            set;
        }

        #endregion

        #region IModel members

        public override object Copy()
        {
            return new LocalServer(this);
        }
        #endregion


    }
}
