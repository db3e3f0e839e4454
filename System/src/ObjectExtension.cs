using System.Collections.Generic;

namespace System
{
    /// <summary>
    /// Description: 对象类扩展
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// 将对象转换为IList类型。
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="source">对象实例</param>
        /// <returns>IList</returns>
        public static IList<T> ObjectToList<T>(this T source)
        {
            IList<T> list = new List<T>();
            // A null source gives an empty list, never a list holding null. A value type is always
            // added.
            if (source != null)
            {
                list.Add(source);
            }

            return list;
        }
    } 
}
