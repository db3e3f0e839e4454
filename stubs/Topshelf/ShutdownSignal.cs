// Stand-in helper of the Topshelf replacement: blocks until Ctrl+C, or SIGINT/SIGTERM under Mono
// (through Mono.Posix's UnixSignal, looked up at run time so the build needs no Mono assembly).
using System;
using System.Threading;

namespace Topshelf
{
    internal static class ShutdownSignal
    {
        private const string UnixSignalType = "Mono.Unix.UnixSignal, Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
        private const string SignumType = "Mono.Unix.Native.Signum, Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        public static void Wait()
        {
            var stop = new ManualResetEvent(false);
            ConsoleCancelEventHandler onCancel = (sender, e) => { e.Cancel = true; stop.Set(); };
            Console.CancelKeyPress += onCancel;
            Type unixSignal = Type.GetType(UnixSignalType, false);
            Type signum = Type.GetType(SignumType, false);
            if (unixSignal != null && signum != null)
            {
                Array signals = Array.CreateInstance(unixSignal, 2);
                signals.SetValue(Activator.CreateInstance(unixSignal, Enum.ToObject(signum, 2)), 0);   // SIGINT
                signals.SetValue(Activator.CreateInstance(unixSignal, Enum.ToObject(signum, 15)), 1);  // SIGTERM
                var waitAny = unixSignal.GetMethod("WaitAny", new[] { signals.GetType() });
                new Thread(() => { waitAny.Invoke(null, new object[] { signals }); stop.Set(); }) { IsBackground = true }.Start();
            }
            stop.WaitOne();
            Console.CancelKeyPress -= onCancel;
        }
    }
}
