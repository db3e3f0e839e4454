/*
 * Holds a settable list of strings naming the parameters to reset.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// CT calibration
    /// </summary>
    public interface ICalibrateCTValue
    {
        List<string> ResetParameters { get; set; }
    }
}
