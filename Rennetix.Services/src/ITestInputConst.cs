namespace Rennetix.Services
{
    /// <summary>
    /// Input test constant
    /// </summary>
    public interface ITestInputConst : ITest, IInput
    {
        float Const { get; }
    }
}
