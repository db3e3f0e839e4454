/*
 * Declares a marker attribute with no data, which can be placed at most once on a property.
 */
using System;

namespace Rennetix.Services
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class AttrJBusVersionDependent : Attribute
    {
        public AttrJBusVersionDependent()
        {
        }
    }
}
