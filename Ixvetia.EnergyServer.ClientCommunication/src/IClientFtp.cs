/*
 * FTP client contract: login, create and check remote directories, upload, download and remote
 * delete; all except GetFile report success as a bool.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    public interface IClientFTP
    {
        bool Login();
        bool CreateDirectory(string pathToCreate);
        bool DirectoryExists(string directoryPath);
        string GetFile(string filename, string remotePath);
        bool PutFile(string filename, string remotePath);        
        bool DeleteRemoteFile(string filename);
    }
}
