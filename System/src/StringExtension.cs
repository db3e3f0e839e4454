using System;
using System.Globalization;

namespace System
{
    /// <summary>
    /// Description: String扩展类
    /// </summary>
    public static class StringExtension
    {
        #region  string.IsNullOrEmpty
        /// <summary>
        /// 使用string.IsNullOrEmpty判断是否为空值
        /// <para>this.Name.IsNullOrEmpty()</para>
        /// <para>this.Name.IsNullOrEmpty()==true | false</para>
        /// </summary>
        /// <param name="source">string</param>
        /// <returns>string.IsNullOrEmpty(source)</returns>
        public static bool IsNullOrEmpty(this string source)
        {
            // Being an extension method, this can be called on a null reference and returns true.
            return string.IsNullOrEmpty(source);
        }
        #endregion

        #region string.Format
        /// <summary>
        /// 使用string.Format格式化字符串
        /// 
        ///<para>var value = "Write {0} statement";</para>
        ///<para>value.Format("Sql")</para>
        ///<para>Result is : Write Sql statement</para>
        /// </summary>
        /// <param name="template">模板</param>
        /// <param name="parameters">参数</param>
        public static string Format(this string template, params object[] parameters)
        {
            // Uses the current culture for numbers and dates. FormatI exists for
            // culture-independent output.
            return string.Format(template, parameters);
        }
        /// <summary>
        /// CultureInfo.InvariantCulture格式化字符串
        /// </summary>
        /// <param name="template">模板</param>
        /// <param name="parameters">参数</param>
        public static string FormatI(this string template, params object[] parameters)
        {
            return string.Format(CultureInfo.InvariantCulture, template, parameters);
        }
        /// <summary>
        /// CultureInfo.CurrentCulture 格式化字符串
        /// </summary>
        /// <param name="template">模板</param>
        /// <param name="parameters">参数</param>
        public static string FormatC(this string template, params object[] parameters)
        {
            return string.Format(CultureInfo.CurrentCulture, template, parameters);
        }
        #endregion
        #region string.ToEnum
        /// <summary>
        /// string.ToEnum
        /// </summary>
        public static T ToEnum<T>(this string source)
        {
            // Falls back to default(T), the enum member with value 0, when parsing fails.
            return ToEnum<T>(source, false);
        }
        /// <summary>
        ///将字符串转换为枚举类型
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="value">枚举值的名字</param>
        /// <param name="defaultValue">枚举默认值</param>
        /// <returns>返回的指定枚举类型</returns>
        public static T ToEnum<T>(this string value, T defaultValue)
        {
            return ToEnum<T>(value, false, defaultValue);
        }
        /// <summary>
        /// 将字符串转换为枚举类型
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="value">枚举值的名字</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <returns>返回的指定枚举类型</returns>
        public static T ToEnum<T>(this string value, bool ignoreCase)
        {
            return ToEnum<T>(value, ignoreCase, default(T));
        }
        /// <summary>
        /// 将字符串转换为枚举类型
        /// </summary>
        /// <typeparam name="T">T</typeparam>
        /// <param name="value">枚举值的名字</param>
        /// <param name="ignoreCase">是否忽略大小写</param>
        /// <param name="defaultValue">枚举默认值</param>
        /// <returns>返回的指定枚举类型</returns>
        public static T ToEnum<T>(this string value, bool ignoreCase, T defaultValue)
        {
            // Returns defaultValue for null, empty or unparseable input, so a failed parse looks
            // the same as a valid default.
            T result = defaultValue;
            if (!string.IsNullOrEmpty(value))
            {
                // Surrounding whitespace is dropped before parsing, so " Red " matches Red.
                value = value.Trim();
                Type t = typeof(T);
                // The type check runs only for non-empty input. A non-enum T with a null or empty
                // string returns defaultValue without throwing.
                if (!t.IsEnum)
                {
                    throw new ArgumentException("Type provided must be an Enum.", "T");
                }

                try
                {
                    // Enum.Parse also accepts numeric strings and comma-separated flag names, and
                    // a number need not be a defined member.
                    result = (T)Enum.Parse(t, value, ignoreCase);
                }
                catch
                {
                }
            }
            return result;
        }
        #endregion
    }
}
