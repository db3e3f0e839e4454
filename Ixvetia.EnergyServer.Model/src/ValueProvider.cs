using Ixvetia.Common.Misc.Extensions;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    /// <summary>
    /// Root of all value providers; derived types are resolved for the serializer through
    /// GetKnownTypes.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypes")]
    public abstract class ValueProvider
    {
        protected ValueProvider() { }

        // instance of list containing current known types
        static IList<System.Type> s_knownsTypes = typeof(ValueProvider).GetKnownTypes();

        /// <summary>
        /// get all known types
        /// </summary>
        public static IEnumerable<System.Type> GetKnownTypes()
        {
            return s_knownsTypes;
        }

        /// <summary>
        /// The base returns null; every concrete provider overrides this to return a copy of its
        /// own type.
        /// </summary>
        public virtual object Copy()
        {
            return null;
        }

    }
}
