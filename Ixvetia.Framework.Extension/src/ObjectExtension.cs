namespace Ixvetia.Framework.Extension
{
    public static class ObjectExtension
    {
        /// <summary>
        /// A one-item array holding the given value.
        /// </summary>
        public static T[] AsArray<T>(this T item)
        {
            return new[] { item };
        }
    }
}
