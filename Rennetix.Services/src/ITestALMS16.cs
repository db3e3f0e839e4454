namespace Rennetix.Services
{
    /// <summary>
    /// Alarm test on a signed 16 bit source
    /// </summary>
    public interface ITestALMS16 : ITest, IValue
    {
        /// <summary>
        /// A short covers −32768 to 32767.
        /// </summary>
        short SourceValue { get; }
    }
}
