/*
 * Opens a read-only stream on a file inside a directory, failing early with the full combined path
 * when the file is absent.
 */
using System.IO;

namespace Rennetix.ScheduleDataAccessLayer
{
    public static class DataAccessContextProvider
    {
        public static Stream GetXmlStreamFromFile(string path, string file)
        {
            file = Path.Combine(path, file);
            if (!File.Exists(file))
                throw new FileNotFoundException(string.Format("The specified file could not be found : {0}", file));
            return new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
    }
}
