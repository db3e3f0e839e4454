
/*
 * Value contract with one read-write THDType property.
 */
namespace Rennetix.Services.Statistic
{
    #region ITHDType
    /// <summary>
    ///  represente THDIType type
    /// </summary>
    [AttrIsLeaf]
    public interface ITHDType : IValue
    {
        /// <summary>
        /// Enum values are Fundamental 0, RMS 1, THDF 2 and THDU 3.
        /// </summary>
        THDType THDType
        {
            get;
            set;
        }
    }
    #endregion
}
