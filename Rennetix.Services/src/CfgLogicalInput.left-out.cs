/*
 * Logical input modes with codes 0, 1, 2 and 6; values 3 to 5 name nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    public enum LogicalIOMode
    {
        BinStateAndPulseMeter = 0,
        PulseMeter = 6,
        TopSynchro = 1,
        TripBreaker = 2
    };
}
