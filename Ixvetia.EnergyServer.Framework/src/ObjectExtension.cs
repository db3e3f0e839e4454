/*
 * Wraps a value in a new list; a null value gives an empty list.
 */
namespace Ixvetia.EnergyServer.Framework
{
    using System.Collections.Generic;

    public static class ObjectExtension
    {
        public static List<T> AsList<T>(this T source)
        {
            var _list = new List<T>();
            if (source != null)
            {
                _list.Add(source);
            }
            return _list;
        }
    }
}
