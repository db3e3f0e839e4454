/*
 * Writes energy values as text lines to one file per data publication type, with every access to
 * the single writer serialised on one lock object. Open creates the file. Write formats the values
 * and opens the file on demand. Flush and Close act only on an open writer, and Reopen discards
 * the writer and creates the file again from empty. HasData looks at the file on disk rather than
 * at the writer, so it sees only what has reached the file.
 */
namespace Ixvetia.EnergyServer.DataLogger
{
    using log4net;

    using Ixvetia.EnergyServer.Model;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    internal class DataFileRepository : IDisposable
    {
        /// <summary>
        /// Null until Open succeeds, and null again after Close, Dispose or Reopen; every method
        /// that uses it does so under _lock.
        /// </summary>
        private StreamWriter _writer;
        private object _lock = new object();
        private static ILog _logger = LogManager.GetLogger(typeof(DataFileRepository));

        public DataFileRepository(string _path, DataPublicationType dataPublicationType)
        {
            // The path is joined with a backslash and the enum name, so path logs and
            // DataPublicationType.Measure give logs\Measure.data.
            FileName = string.Format(@"{0}\{1}.data", _path, dataPublicationType);
        }

        public string FileName { get; private set; }

        internal void Open()
        {
            _logger.DebugFormat("Open::File={0}", FileName);
            lock (_lock)
            {
                try
                {
                    // File.CreateText truncates an existing file, so opening discards anything
                    // already in it, and AutoFlush sends every Write straight to disk; if creation
                    // throws, the error is logged and _writer keeps its previous value.
                    _writer = File.CreateText(FileName);
                    _writer.AutoFlush = true;
                }
                catch (Exception e)
                {
                    _logger.ErrorFormat("Unable to open the file '{0}'. {1} ", FileName, e.Message);
                    _logger.Debug(string.Empty, e);
                }
            }
        }

        internal void Write(IList<EnergyDataValue> energyDataValues)
        {
            _logger.DebugFormat("Write::File={0}::Value count={1}", FileName, energyDataValues.Count);
            lock (_lock)
            {
                // The lines are built before the writer is touched so the whole batch goes out in
                // one Write call; an empty list writes nothing but still opens the file if needed.
                StringBuilder buffer = new StringBuilder();
                foreach (var value in energyDataValues)
                {
                    buffer.AppendLine(value.ToDataFileString());
                }

                // A null writer here means Open was never called or the file was closed; Open is
                // entered again while _lock is held, which works because C# locks are re-entrant
                // for the same thread.
                if (_writer == null)
                {
                    _logger.DebugFormat("Writer handle is null for file '{0}", this.FileName);
                    this.Open();
                }
                _writer.Write(buffer);

            }
        }

        internal void Flush()
        {
            _logger.DebugFormat("Flush::File={0}", FileName);
            lock (_lock)
            {                
                // With AutoFlush set in Open, Write has already flushed; a closed writer is
                // reported as an error here rather than reopened.
                if (_writer != null)
                {
                    _writer.Flush();
                }
                else
                {
                    _logger.ErrorFormat("Unable to flush the file '{0}'. The file stream is null", FileName);
                }
            }
        }

        internal void Close()
        {
            _logger.DebugFormat("Close::File={0}", FileName);
            lock (_lock)
            {
                try
                {
                    if (_writer != null)
                    {
                        // Nulling the field lets a later Write reopen the file; if Close throws,
                        // the exception is logged and the field keeps the old writer.
                        _writer.Close();
                        _writer = null;
                    }
                }
                catch (Exception e)
                {
                    _logger.ErrorFormat("Unable to close the file '{0}'. {1} ", FileName, e.Message);
                    _logger.Debug(string.Empty, e);
                }
            }
        }

        internal void Reopen()
        {
            lock (_lock)
            {
                // Dispose and Open take _lock again on the same thread, so other threads see the
                // close and the recreation as one step; the new file is empty because Open
                // truncates.
                this.Dispose();
                this.Open();
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.Close();
                    _writer.Dispose();
                    _writer = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// No lock is taken; a missing file and a zero-length file both give false.
        /// </summary>
        public bool HasData()
        {
            bool hasContent = false;
            var fileInfo = new FileInfo(this.FileName);
            if (fileInfo.Exists)
            {
                hasContent = fileInfo.Length != 0;
            }

            fileInfo = null;
            return hasContent;
        }
    }
}
