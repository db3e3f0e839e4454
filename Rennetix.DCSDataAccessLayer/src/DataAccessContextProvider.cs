/*
 * Opens the configuration files by joining a repository path with a file name. Each method first
 * checks that the file exists and throws FileNotFoundException with the full path when it does
 * not.
 */
using System.IO;

namespace Rennetix.DCSDataAccessLayer
{
    public static class DataAccessContextProvider
    {
        public static Stream GetXmlStreamFromFile(string path, string file)
        {
            file = Path.Combine (path, file);

            // Read-write access with shared read and write lets other readers and writers open the
            // same file while this stream is open.
            if (File.Exists (file))
                return new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            else
                throw new FileNotFoundException (string.Format("The specified file could not be found : {0}", file));
        }

        /// <summary>
        /// Even though the file must already exist, FileMode.Create truncates it, so whatever is
        /// written replaces the whole previous content.
        /// </summary>
        public static Stream GetXmlWriteStreamFromFile(string path, string file)
        {
            file = Path.Combine (path, file);

            if (File.Exists (file))
                return new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.Write);
            else
                throw new FileNotFoundException (string.Format("The specified file could not be found : {0}", file));
        }

        public static StreamReader GetXmlStreamReaderFromFile(string path, string file)
        {
            file = Path.Combine (path, file);
            
            if (File.Exists (file))
                return new StreamReader(file);
            else
                throw new FileNotFoundException (string.Format("The specified file could not be found : {0}", file));
        }
    }
}
