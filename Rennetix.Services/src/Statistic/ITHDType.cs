namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Data service _THDType/ST II : Type of THD measurement
    /// </summary>
    [AttrIsLeaf]
    public interface ITHDType : IValue
    {
        /// <summary>
        /// THD measurement type (norm IEEE or IEC)
        /// </summary>
        THDType THDType { get; set; }
    }
}
