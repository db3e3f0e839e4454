namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// Quality of a data record, as an OPC quality byte.
    /// </summary>
    public enum DataRecordQuality : byte
    {
        Bad = 0x00,
        Good = 0xC0
    }
}
