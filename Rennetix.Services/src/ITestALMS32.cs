namespace Rennetix.Services
{
    /// <summary>
    /// Alarm test on a signed 32 bit source
    /// </summary>
    public interface ITestALMS32 : ITest, IValue
    {
        /// <summary>
        /// An int covers −2,147,483,648 to 2,147,483,647.
        /// </summary>
        int SourceValue { get; }
    }
}
