using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define a Value Provider.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypes")]
    public abstract class ValueProvider : NotificationModel {
        /// <summary>
        /// Computes know types.
        /// </summary>
        /// <returns>Known types</returns>
        public static IEnumerable<Type> GetKnownTypes() {
            // The list is built once in a static field initializer. KnownType("GetKnownTypes")
            // makes the DataContract serializer call this method to resolve the derived types.
            return s_knownsTypes;
        }
        
        /// <summary>
        /// Builds a new instance of the class <see cref="ValueProvider"/>.
        /// </summary>
        protected ValueProvider() {
        }

        /// <summary>
        /// Visitor accesses method relative to type ValueProvider.
        /// </summary>
        /// <param name="visitor">Visitor</param>
        /// <param name="parameters">Optional parameters</param>
        public virtual object Accept(IValueProviderVisitor visitor, object parameters = null) {
            // The base implementation returns null. A subclass that does not override this method
            // visits nothing.
            return null;
        }

        /// <summary>
        /// Copy the current object.
        /// </summary>
        /// <returns>A copy of current object.</returns>
        public virtual object Copy() {
            // The base implementation returns null. A subclass must override this method to be
            // copyable.
            return null;
        }

        /// <summary>
        /// Know types.
        /// </summary>
        private static IList<Type> s_knownsTypes = typeof(ValueProvider).GetKnownTypes();
    }
}
