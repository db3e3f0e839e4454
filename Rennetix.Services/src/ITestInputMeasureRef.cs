namespace Rennetix.Services
{
    /// <summary>
    /// Input test measure reference
    /// </summary>
    public interface ITestInputMeasureRef : ITest, IInput
    {
        float Ref { get; }
    }
}
