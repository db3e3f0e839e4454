/*
 * Defines dot-separated subject strings. Private single-word parts are joined to public roots such
 * as "ftp", "http", "local", "config", "device" and "generator", giving names like
 * "ftp.file.delete". Static readonly fields initialize in textual order, so every part must be
 * declared above any field that formats it. If a part came later it would still be null,
 * string.Format would render it as empty, and the result would be a name such as "ftp.".
 */
namespace Ixvetia.EnergyServer.Infrastructure
{
    public static class LogSubjects
    {
        #region Private

        /// <summary>
        /// Shared by both FtpLogin ("ftp.login") and HttpLogin ("http.login").
        /// </summary>
        private static readonly string Login = "login";

        private static readonly string Dir = "dir";

        private static readonly string File = "file";

        private static readonly string Create = "create";

        private static readonly string Delete = "delete";

        private static readonly string Exists = "exists";

        private static readonly string Get = "get";

        private static readonly string Put = "put";

        private static readonly string Move = "move";

        private static readonly string Rename = "rename";

        private static readonly string Change = "change";

        /// <summary>
        /// Only DeviceCommunication uses this part, giving "device.com".
        /// </summary>
        private static readonly string Communication = "com";

        private static readonly string Csv = "csv";

        #endregion

        #region Public

        public static readonly string Service = "service";

        /// <summary>
        /// Used both on its own and under Http, where it forms "http.certificate".
        /// </summary>
        public static readonly string Certificate = "certificate";

        public static readonly string Config = "config";

        public static readonly string Device = "device";

        public static readonly string Data = "data";

        public static readonly string Generator = "generator";

        public static readonly string Report = "report";

        public static readonly string Email = "email";

        public static readonly string Ftp = "ftp";

        public static readonly string Http = "http";

        public static readonly string Local = "local";

        /// <summary>
        /// This gives "ftp.login".
        /// </summary>
        public static readonly string FtpLogin = string.Format("{0}.{1}", Ftp, Login);

        public static readonly string FtpDir = string.Format("{0}.{1}", Ftp, Dir);

        /// <summary>
        /// Built on FtpDir rather than on Ftp directly, so it needs FtpDir set above; the result is
        /// "ftp.dir.create".
        /// </summary>
        public static readonly string FtpDirCreate = string.Format("{0}.{1}", FtpDir, Create);

        public static readonly string FtpFile = string.Format("{0}.{1}", Ftp, File);

        /// <summary>
        /// FtpFile is set just above, so this gives "ftp.file.delete"; the other FtpFile* names
        /// follow the same pattern.
        /// </summary>
        public static readonly string FtpFileDelete = string.Format("{0}.{1}", FtpFile, Delete);

        public static readonly string FtpFileExists = string.Format("{0}.{1}", FtpFile, Exists);

        public static readonly string FtpFileGet = string.Format("{0}.{1}", FtpFile, Get);

        public static readonly string FtpFileMove = string.Format("{0}.{1}", FtpFile, Move);

        public static readonly string FtpFilePut = string.Format("{0}.{1}", FtpFile, Put);

        public static readonly string FtpFileRename = string.Format("{0}.{1}", FtpFile, Rename);

        public static readonly string HttpCertificate = string.Format("{0}.{1}", Http, Certificate);

        public static readonly string HttpLogin = string.Format("{0}.{1}", Http, Login);

        public static readonly string HttpDir = string.Format("{0}.{1}", Http, Dir);

        /// <summary>
        /// This gives "http.dir.exists", which has no FTP counterpart among these fields.
        /// </summary>
        public static readonly string HttpDirExists = string.Format("{0}.{1}", HttpDir, Exists);

        public static readonly string HttpDirCreate = string.Format("{0}.{1}", HttpDir, Create);

        public static readonly string HttpFile = string.Format("{0}.{1}", Http, File);

        public static readonly string HttpFileGet = string.Format("{0}.{1}", HttpFile, Get);

        public static readonly string HttpFilePut = string.Format("{0}.{1}", HttpFile, Put);

        public static readonly string LocalFile = string.Format("{0}.{1}", Local, File);

        /// <summary>
        /// This gives "local.file.move".
        /// </summary>
        public static readonly string LocalFileMove = string.Format("{0}.{1}", LocalFile, Move);

        public static readonly string ConfigChange = string.Format("{0}.{1}", Config, Change);

        public static readonly string DeviceCommunication = string.Format("{0}.{1}", Device, Communication);

        /// <summary>
        /// This gives "generator.csv".
        /// </summary>
        public static readonly string GeneratorCsv = string.Format("{0}.{1}", Generator, Csv);

        #endregion
    }
}
