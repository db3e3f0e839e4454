/*
 * Appends rows of values as delimited lines to a .csv file and flushes after each row. Header
 * stores a format with one placeholder per value, and later Write calls reuse it. Until a header
 * is set, each Write builds a format from its own argument count. Write and Dispose take the same
 * lock, so a row is not written while the writer is being disposed.
 */
namespace Ixvetia.EnergyServer.Framework
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class CsvLogger
    {
        #region Private Fields

        private object _lock = new object();

        private StreamWriter _writer;
        private string _format;

        #endregion Private Fields

        #region Public Constructors

        public CsvLogger(string fileName, char delimiter = ';')
        {
            // File.CreateText replaces any existing file, and .csv is appended to the name, so
            // "trace" becomes trace.csv.
            _writer = File.CreateText(string.Format("{0}.csv", fileName));
            Delimiter = delimiter;
        }

        #endregion Public Constructors

        #region Public Properties

        public char Delimiter { get; set; }

        #endregion Public Properties

        #region Public Methods

        public void Header(params object[] args)
        {
            _format = CreateFormat(args);
            Write(args);
        }

        public void Write(params object[] args)
        {
            string format = _format;
            if (string.IsNullOrEmpty(format))
            {
                format = CreateFormat(args);
            }
            Adjust(ref format, ref args);
            lock (_lock)
            {
                _writer.WriteLine(format, args);
                _writer.Flush();
            }
        }

        /// <summary>
        /// Pads args with nulls up to the placeholder count so string.Format finds every index.
        /// With header "{0};{1};{2}", Write(5) becomes [5, null, null] and prints "5;;". Extra args
        /// are kept, and string.Format ignores them.
        /// </summary>
        private void Adjust(ref string format, ref object[] args)
        {
            var items = new List<object>(args);
            var count = format.Split(Delimiter).Count();
            if (items.Count < count)
            {
                var empty = new object[count - items.Count];
                items.AddRange(empty);
                args = items.ToArray();
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.Dispose();
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Three args with ';' give "{0};{1};{2}". No args give an empty string, which Write treats
        /// as having no header.
        /// </summary>
        private string CreateFormat(object[] args)
        {
            string format = string.Empty;
            for (int index = 0; index < args.Length; index++)
            {
                if (format.Length > 0) format += Delimiter.ToString();
                format += "{" + index + "}";
            }
            return format;
        }

        #endregion Private Methods
    }
}
