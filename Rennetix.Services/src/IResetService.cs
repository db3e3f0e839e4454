/*
 * Holds a settable list of strings naming the parameters to reset.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Reset service
    /// </summary>
    public interface IResetService
    {
        List<string> ResetParameters { get; set; }
    }
}
