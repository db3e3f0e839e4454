using System.Linq;

namespace Rennetix.Services
{
    /// <summary>
    /// Voltage adaptor DC
    /// </summary>
    public enum VoltageAdaptorDC
    {
        /// <summary>
        /// Not defined
        /// </summary>
        None = 0,
        /// <summary>
        /// External divider adapter from 120 - 500 VDC
        /// </summary>
        ExtAdp500 = 1,
        /// <summary>
        /// External divider adapter from 120 - 1000 VDC
        /// </summary>
        ExtAdp1000 = 2,
        /// <summary>
        /// External divider adapter from 120 - 1500 VDC
        /// </summary>
        ExtAdp1500 = 3,
        VDC_600,
        VDC_75,
        VDC_800,
    }
}
