namespace Rennetix.Services
{
    /// <summary>
    /// Status of an input state
    /// </summary>
    public interface IStateStatus : IValue
    {
        int InputNumber { get; set; }

        B30StateStatus StateStatus { get; }
    }
}
