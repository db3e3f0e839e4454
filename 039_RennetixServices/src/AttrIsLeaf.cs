using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Determine whether a field or a property 
    /// is a leaf
    /// </summary>   
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class AttrIsLeaf : Attribute
    {
    }
}
