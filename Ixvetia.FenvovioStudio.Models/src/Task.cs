/*
 * Serves as the abstract base for task models, adding nothing to BaseModel, so each concrete task
 * must provide Copy.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public abstract class Task : BaseModel
    {
        #region Constructor
        public Task()
        {
        }

        // Copy Constructor 
        public Task(Task model)
            : base(model)
        {            
        }
        #endregion
    }
}
