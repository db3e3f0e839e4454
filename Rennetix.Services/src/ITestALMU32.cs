namespace Rennetix.Services
{
    /// <summary>
    /// Alarm test on an unsigned 32 bit source
    /// </summary>
    public interface ITestALMU32
    {
        /// <summary>
        /// A uint covers 0 to 4,294,967,295.
        /// </summary>
        uint SourceValue { get; }
    }
}
