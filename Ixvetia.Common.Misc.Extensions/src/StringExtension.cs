namespace Ixvetia.Common.Misc.Extensions {

    using System;

    /// <summary>
    /// Provides a list of all the useful extended methods.
    /// </summary>
    public static class StringExtension {
        /// <param name="source">String source.</param>
        /// <returns>true is source is null or empty.</returns>
        public static bool IsNullOrEmpty( this String source )
        {
            return String.IsNullOrEmpty(source);
        }

        /// <summary>
        /// Extension String.Format.
        /// </summary>
        /// <remarks>SPA Migration tool.</remarks>
        /// <param name="format">The wanted format.</param>
        /// <param name="args">Array of object.</param>
        /// <returns>Return formated text.</returns>
        public static string Format(this string format, params object[] args)
        {
            var result = String.Empty;

            // A null or empty format returns an empty string instead of letting String.Format
            // throw.
            if (!String.IsNullOrEmpty(format))
            {
                result = String.Format(format, args);
            }

            return result;
        }

        /// <summary>
        /// Parses the specified string to the enum specified.
        /// </summary>
        /// <typeparam name="T">Type of enum.</typeparam>
        /// <param name="source">String source.</param>
        /// <returns>The default value of the enum type if cannot be parsed.</returns>
        public static T ToEnum<T>( this string source )
        {
            return source.ToEnum<T>(false);
        }

        /// <summary>   Parses the specified string to the enum specified. </summary>
        /// <typeparam name="T">Type of enum.</typeparam>
        /// <param name="source">       String source. </param>
        /// <param name="defaultValue"> The default value to return if cannot parse. </param>
        /// <returns>   The default value provided if cannot be parsed or the parsed value. </returns>
        public static T ToEnum<T>( this string source, T defaultValue )
        {
            return source.ToEnum<T>(false, defaultValue);
        }

        /// <summary>
        /// Parses the specified string to the enum specified.
        /// </summary>
        /// <typeparam name="T">Type of enum.</typeparam>
        /// <param name="source">String source.</param>
        /// <param name="ignoreCase">Use case.</param>
        /// <returns>The default enum if cannot be parsed.</returns>
        public static T ToEnum<T>( this string source, bool ignoreCase )
        {
            return source.ToEnum<T>(ignoreCase, default(T));
        }

        /// <summary>
        /// Parses the specified string to the enum specified.
        /// </summary>
        /// <typeparam name="T">Type of enum.</typeparam>
        /// <param name="source">       String source. </param>
        /// <param name="ignoreCase">   if set to <c>true</c> [ignore case]. </param>
        /// <param name="defaultValue"> The default value to return if cannot parse. </param>
        /// <returns>
        /// Provided enum value.
        /// </returns>
        public static T ToEnum<T>( this string source, bool ignoreCase, T defaultValue )
        {
            // The default is returned for null or empty text and for any text that Enum.Parse
            // rejects.
            T result = defaultValue;
            if( !string.IsNullOrEmpty(source) )
            {
                // Trimming lets padded text such as " Red " parse as Red.
                source = source.Trim();
                var type = typeof(T);
                // The enum check runs only for non-empty text, so a non-enum T with empty text
                // returns the default without throwing.
                if( !type.IsEnum )
                {
                    throw new ArgumentException("Type provided must be an Enum.", "T");
                }
                try
                {
                    // Enum.Parse also takes numeric text and comma-separated names, so "5" gives
                    // the value 5 even when no member has it.
                    result = (T)Enum.Parse(type, source, ignoreCase);
                }
                catch { }
            }
            return result;
        }
    }
}
