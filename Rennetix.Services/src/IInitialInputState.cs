namespace Rennetix.Services
{
    /// <summary>
    /// Initial state of an input
    /// </summary>
    public interface IInitialInputState : IInput, IValue
    {
        /// <summary>
        /// Plain int; the type enforces no input range.
        /// </summary>
        int InputNumber { get; set; }

        InputType InputState { get; set; }
    }
}
