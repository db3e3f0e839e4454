/*
 * Source the CSV generator reads from: site and server ids, publication and aggregation types, the
 * transfer cycle, the variable and value sequences, and DisposeData, which the generator calls
 * after writing.
 */
using System;
using System.Collections.Generic;
using Ixvetia.EnergyServer.Model;

namespace Ixvetia.EnergyServer.DataLogger
{
    interface IDataLoggerReader
    {
        string IdSite { get; }

        string IdServer { get; }

        DataPublicationType DataPublication { get; }

        DataAggregationType DataAggregation { get; }

        TimeSpan TransfertCycle { get; }

        IEnumerable<EnergyData> ReadEnergyData();

        IEnumerable<EnergyDataValue> ReadEnergyDataValue();

        void DisposeData();
    }
}
