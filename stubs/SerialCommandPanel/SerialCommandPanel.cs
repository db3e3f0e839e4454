// Device stand-in: a breaker-panel monitor speaking a text command protocol on a pseudo-terminal,
// whose slave side a program opens as its serial port (with ptyserial.so preloaded: see
// ptyserial.c). It holds a register table per panel board (a test or run may change it) and
// answers each command line ending in "\n":
//   m<panel> <first> [<last>]           registers first..last, " <reg>(<value>)" fields (value 5
//                                       wide) joined by ",", a line ending at each register
//                                       whose number ends in 0 (e.g. 417-420, 421-430);
//   M<panel> <first> <last> <value>     sets registers first..last, then answers as m;
//   B                                   "Version 2.1".
// A panel not fitted (null table) or another command gets "?". Register 425 holds the main
// breaker options, 468 the full load, 501-572 one breaker size (A) per branch circuit, 65535 where
// no circuit is wired.
// Run: mono SerialCommandPanel.exe <link>   (makes <link> a symlink to the pty slave, e.g. /tmp/ttyBCMS)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class SerialCommandPanel : IDisposable
    {
        private int _master = -1, _slave = -1;
        private volatile bool _stopped;
        private Thread _thread;

        public SerialCommandPanel()
        {
            var panel1 = new ushort[1000];
            panel1[425] = 0x2800;
            panel1[468] = 250;
            for (int reg = 501; reg <= 572; reg++) panel1[reg] = reg <= 524 ? (ushort)(reg % 3 == 0 ? 32 : 20) : (ushort)65535;
            Panels = new[] { panel1, null };
        }

        /// <summary>Register tables of panel boards 1 and 2; null where the board is not fitted.</summary>
        public ushort[][] Panels { get; }
        public string SlavePath { get; private set; }
        public string PtySerial => Path.Combine(Path.GetDirectoryName(typeof(SerialCommandPanel).Assembly.Location), "ptyserial.so");

        public SerialCommandPanel Start()
        {
            _master = posix_openpt(O_RDWR | O_NOCTTY);
            if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0) throw new IOException("No pseudo-terminal");
            SlavePath = Marshal.PtrToStringAnsi(ptsname(_master));
            // Held open so the master does not read end-of-line while no program has the port open.
            _slave = open(SlavePath, O_RDWR | O_NOCTTY);
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
            return this;
        }

        private void Serve()
        {
            var line = new StringBuilder();
            var buffer = new byte[256];
            var poll = new PollFd { Fd = _master, Events = 1 };
            while (!_stopped)
            {
                if (Poll(ref poll, 1, 100) <= 0) continue;
                int count = read(_master, buffer, (IntPtr)buffer.Length).ToInt32();
                if (count <= 0) { Thread.Sleep(100); continue; }
                foreach (char c in Encoding.ASCII.GetString(buffer, 0, count))
                {
                    if (c != '\n') { line.Append(c); continue; }
                    string answer;
                    try { answer = Answer(line.ToString().Trim()); }
                    catch (Exception) { answer = "?"; }
                    byte[] reply = Encoding.ASCII.GetBytes(answer + "\n");
                    write(_master, reply, (IntPtr)reply.Length);
                    line.Clear();
                }
            }
        }

        public string Answer(string command)
        {
            if (command == "B") return "Version 2.1";
            string[] words = command.Split(new[] { ' ', '_' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || (words[0][0] != 'm' && words[0][0] != 'M') || !int.TryParse(words[0].Substring(1), out int panel)
                || panel < 1 || panel > Panels.Length || Panels[panel - 1] == null) return "?";
            ushort[] registers = Panels[panel - 1];
            int first = int.Parse(words[1]), last = words.Length > 2 ? int.Parse(words[2]) : first;
            if (words[0][0] == 'M')
            {
                if (words.Length < 4) return "?";
                for (int reg = first; reg <= last; reg++) registers[reg] = ushort.Parse(words[3]);
            }
            var lines = new List<string>();
            for (int reg = first, end; reg <= last; reg = end + 1)
            {
                end = Math.Min(last, reg + (10 - reg % 10) % 10);
                lines.Add(string.Join(",", Enumerable.Range(reg, end - reg + 1).Select(r => string.Format(" {0}({1,5})", r, registers[r]))));
            }
            return string.Join("\n", lines);
        }

        public void Dispose()
        {
            _stopped = true;
            _thread?.Join();
            close(_slave);
            close(_master);
        }

        public static void Main(string[] args)
        {
            var panel = new SerialCommandPanel().Start();
            File.Delete(args[0]);
            if (symlink(panel.SlavePath, args[0]) != 0) throw new IOException("Cannot link " + args[0]);
            Console.WriteLine(args[0] + " -> " + panel.SlavePath);
            Thread.Sleep(Timeout.Infinite);
        }

        private const int O_RDWR = 2, O_NOCTTY = 0x100;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int Fd; public short Events, Revents; }

        [DllImport("libc")] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc", EntryPoint = "poll")] private static extern int Poll(ref PollFd fds, uint count, int timeout);
        [DllImport("libc")] private static extern int symlink(string target, string link);
    }
}
