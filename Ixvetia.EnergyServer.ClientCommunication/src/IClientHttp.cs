/*
 * HTTP client contract: login, create and check remote directories, upload, and download into a
 * local path.
 */
namespace Ixvetia.EnergyServer.ClientCommunication
{
    public interface IClientHTTP
    {
        bool Login();
        bool CreateDirectory(string pathToCreate);
        bool DirectoryExists(string directoryPath);
        bool PutFile(string fileName, string remotePath);
        string GetFile(string fileName, string localPath);
    }
}
