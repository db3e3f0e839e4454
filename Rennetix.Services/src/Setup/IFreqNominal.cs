namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Data service of the Frequency nominal possibilities
    /// </summary>
    [AttrIsLeaf]
    public interface IFreqNominal : IValue
    {
        /// <summary>
        /// Frequency nominal possibilities
        /// </summary>
        NominalB30Frequency NominalFrequency { get; }
    }
}
