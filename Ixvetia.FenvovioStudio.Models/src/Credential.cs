/*
 * Abstract base for credentials that can be copied and serialized; KnownType lets the
 * data-contract serializer read a NetworkCredential stored in a Credential-typed member.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [KnownType(typeof(NetworkCredential))]
    [DataContract]
    public abstract class Credential
    {
        #region Copy management

        public abstract object Copy();

        #endregion
    }
}
