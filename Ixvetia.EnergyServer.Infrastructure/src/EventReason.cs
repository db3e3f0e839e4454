namespace Ixvetia.EnergyServer.Infrastructure
{
    /// <summary>
    /// Numeric values are persisted or compared; append new members, never renumber.
    /// </summary>
    public enum EventReason
    {
        Unknown = 0,
        Communication = 1,
        Login = 2,
        Upload = 3,
        Download = 4,
        Configuration = 5,
        Exception = 6,
        Forbidden = 7,
        Access = 8,
        // Names the callers use: the FTP and HTTP clients report login, get and put under one
        // reason each; a login failure is the server-wide send-file failure the alarm collector
        // clears on the next success.
        CommunicationFailure = Communication,
        CONNECTION_ESTABLISHED = Login,
        Licensed = Login,
        RemoteServerSendFileFailure = Login,
        FILE_RECEPTION_DONE = Upload,
        GetFileError = Upload,
        FILE_TRANSFER_COMPLETE = Download,
        PutFileError = Download,
        UNEXPECTED_ERROR = Exception,
        Error = Exception,
        CREATE_DIRECTORY_COMPLETE = 9,
        NotFound = 10,
        TransfertFileExternalToLocal = 11,
        FileReceivedFromRemote = 12,
        ViewerFilesListChanged = 13
    }
}
