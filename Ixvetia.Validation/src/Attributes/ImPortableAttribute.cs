using System;

namespace Ixvetia.Validation.Attributes
{
    /// <summary>
    /// Marks a value member that is carried over (imported/exported); res_value marks a result value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ImPortableAttribute : Attribute
    {
        public bool res_value;
    }
}
