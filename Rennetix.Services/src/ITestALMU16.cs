namespace Rennetix.Services
{
    /// <summary>
    /// Alarm test on an unsigned 16 bit source
    /// </summary>
    public interface ITestALMU16 : ITest, IValue
    {
        /// <summary>
        /// A ushort covers 0 to 65535.
        /// </summary>
        ushort SourceValue { get; }
    }
}
