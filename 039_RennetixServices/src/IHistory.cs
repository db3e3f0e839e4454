/*
 * Models histories as IValue lists of items that each carry a nullable date. The power history is
 * keyed by DateTime, so it holds at most one CP per exact timestamp.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface IHistory : IValue
    {
        List<IHistoryItem> History { get; set; }
    }

    public interface IHistoryItem
    {
        DateTime? HistoryDateTime { get; }
    }

    [AttrIsLeaf]
    public interface IHistoricalOfCutOff : IValue
    {
        List<CDateTime> HistoricalOfCutOff { get; }
    }

    public interface IHistoricalOfP : IValue
    {
        Dictionary<DateTime, CP> HistoricalOfP { get; }
    }
}
