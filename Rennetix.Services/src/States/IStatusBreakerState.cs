namespace Rennetix.Services.States
{
    /// <summary>
    /// State of the breaker
    /// </summary>
    [AttrIsLeaf]
    public interface IStatusBreakerState : IValue
    {
        /// <summary>
        /// State of the breaker
        /// </summary>
        StatusBreakerState StatusBreakerState { get; set; }
    }
}
