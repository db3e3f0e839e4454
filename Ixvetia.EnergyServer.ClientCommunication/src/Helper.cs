/*
 * Lists every file under the outgoing directory and its subdirectories as full paths, oldest
 * creation time first. OrderBy reads the whole listing before the first path is returned.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    
    internal class Helper
    {
        internal static IEnumerable<string> EnumerateFiles(string outgoingDirectory)
        {
             IEnumerable<string> filesOrdered = new DirectoryInfo(outgoingDirectory).EnumerateFiles("*", SearchOption.AllDirectories)                                                
                                                         .OrderBy(item => item.CreationTime).Select(item => item.FullName);
                                                         
            return filesOrdered;
        }
    }
}
