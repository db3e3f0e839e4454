using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Rennetix.Tests.EnergyServer
{
    /// <summary>
    /// Debian's vsftpd on 127.0.0.1:port, serving the root folder to the user "ftp" with the given
    /// password (its anonymous user, the password checked against a list); run as the launching user,
    /// so the root may be an empty, writable folder.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        public const string User = "ftp";
        private readonly string _settings = Path.Combine(Path.GetTempPath(), "vsftpd-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;

        public FtpServer(int port, string root, string password)
        {
            Directory.CreateDirectory(root);
            Directory.CreateDirectory(_settings);
            string passwords = Path.Combine(_settings, "passwords");
            File.WriteAllText(passwords, password + "\n");
            string configuration = Path.Combine(_settings, "vsftpd.conf");
            File.WriteAllLines(configuration, new[]
            {
                "listen=YES", "listen_address=127.0.0.1", "listen_port=" + port, "background=NO", "run_as_launching_user=YES",
                "anonymous_enable=YES", "anon_root=" + root, "secure_email_list_enable=YES", "email_password_file=" + passwords,
                "write_enable=YES", "anon_upload_enable=YES", "anon_mkdir_write_enable=YES", "anon_other_write_enable=YES"
            });
            _process = Process.Start(new ProcessStartInfo("/usr/sbin/vsftpd", configuration) { UseShellExecute = false });
            Assert.True(DCS.DeviceCommunicationProcess.WaitFor(() => DCS.DeviceCommunicationProcess.Listening(port), TimeSpan.FromSeconds(10)), "vsftpd did not start");
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit(5000);
            Directory.Delete(_settings, true);
        }
    }
}
