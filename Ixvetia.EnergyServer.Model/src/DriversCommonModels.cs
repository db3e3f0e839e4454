/*
 * Enumerates the kinds of published data and whether output goes to one file or one file per
 * equipment.
 */
using System;

namespace Ixvetia.EnergyServer.Model
{
    public enum DataPublicationType
    {
        LoadCurve,
        Measure,
        Index,
        Alarm,
        State
    }

    public enum DataAggregationType
    {
        OneFile,
        OneFilePerEquipement
    }
}
