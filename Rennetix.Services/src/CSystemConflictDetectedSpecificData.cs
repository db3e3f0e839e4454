/*
 * Alarm details for a detected conflict. They hold only the conflict count, stored as given.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    using Rennetix.Services.Alarm;

    [DataContract]
    public class CSystemConflictDetectedSpecificData : CSpecificDataLogBase
    {
        public CSystemConflictDetectedSpecificData(int numberOfConflict)
        {
            this.NumberOfConflict = numberOfConflict;
        }

        [DataMember]
        public int NumberOfConflict { get; set; }
    }
}
