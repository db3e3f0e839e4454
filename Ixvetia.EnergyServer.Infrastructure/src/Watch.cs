/*
 * Times a block of code through a log callback. Begin logs "Begin::<message>" and starts a
 * Stopwatch. End, or Dispose at the close of a using block, logs "End::<message>::Elapsed=<time>".
 */
using System;
using System.Diagnostics;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public sealed class Watch : IDisposable
    {
        private Action<string> _log;

        private string _message;

        /// <summary>
        /// Held per instance, so each Watch times only its own block.
        /// </summary>
        private Stopwatch _stopwatch;

        public Watch(Action<string> log, string format, object[] arg)
        {
            _log = log;
            // The message is formatted once and reused by both log lines.
            _message = string.Format(format, arg);
        }

        public static Watch Begin(Action<string> log, string format, params object[] arg)
        {
            var result = new Watch(log, format, arg);
            result.Begin();
            // The stopwatch starts after the Begin line is logged, so writing that line is not
            // counted. An instance made only through the constructor has no stopwatch, so End
            // needs a Watch created by Begin.
            result._stopwatch = Stopwatch.StartNew();
            return result;
        }

        private void Begin()
        {
            _log(string.Format("Begin::{0}", _message));
        }

        public void End()
        {
            _log(string.Format("End::{0}::Elapsed={1}", _message, _stopwatch.Elapsed));
        }

        /// <summary>
        /// Each call logs another End line.
        /// </summary>
        public void Dispose()
        {
            End();
        }
    }
}
