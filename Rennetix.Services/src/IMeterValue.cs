using Ixvetia.Validation.Attributes;

namespace Rennetix.Services
{
    /// <summary>
    /// Interface for energy meters
    /// </summary>
    public interface IMeterValue: IValue
    {
        /// <summary>
        /// Value of the meter
        /// </summary>
        [ImPortable]
        double MeterValue
        {
            // MeterValue is a bare double whose unit is given only by MeterType, so set both
            // together.
            get;
            set;
        }

        /// <summary>
        /// Measurement unit of the meter
        /// </summary>
        [ImPortable]
        UNIT_TYPE MeterType
        {
            get;
            set;
        }
    }
}
