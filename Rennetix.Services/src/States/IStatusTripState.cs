namespace Rennetix.Services.States
{
    /// <summary>
    /// State of the trip 
    /// </summary>
    [AttrIsLeaf]
    public interface IStatusTripState : IValue
    {
        /// <summary>
        /// State of the trip
        /// </summary>
        StatusTripState StatusTripState { get; set; }
    }
}
