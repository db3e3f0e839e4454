namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the phase rotation possibilities
    /// </summary>
    [AttrIsLeaf]
    public interface IPhaseRotation : IValue
    {

        /// <summary>
        /// Phase rotation possibilities
        /// </summary>
        PhaseRotation PhaseRotation { get; }
    }
}
