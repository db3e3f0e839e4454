/*
 * Holds energy values per tariff as a CValue list, along with the tariff count and the int
 * TariffInProgress.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    /// <summary>
    /// Energy by tariff
    /// </summary>
    public interface IEnergyByTariff : IValue
    {
        int TariffCount { get; set; }

        int TariffInProgress { get; set; }

        List<CValue> TariffList { get; set; }
    }
}
