using Ixvetia.Validation.Attributes;

namespace Rennetix.Services
{
    /// <summary>
    /// Apparent power
    /// </summary>
    public interface IS: IPower, IValue
    {
        /// <summary>
        /// Puissance apparente en kVA
        /// </summary>
        [ImPortable(res_value = true)]
        double kva
        {
            // kva and va are both read-only, unlike the settable IP.Watts and IQ.var.
            get;
        }

        /// <summary>
        /// Puissance apparente en VA
        /// </summary>
        [ImPortable(res_value = true)]
        double va
        {
            get;
        }
    }
}
