namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Flag bits in the day byte of a history date record: power cut start or power resume.
    /// </summary>
    public enum PARAMID
    {
        PowerCutStartDateTime = 0xE0,
        PowerResumeDateTime = 0xF0
    }
}
