using System;
using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    /// <summary>
    /// Frequency of the network
    /// </summary>
    [AttrIsLeaf]
    public interface IFreqNominal : IValue
    {
        /// <summary>
        /// Read-only nominal network frequency.
        /// </summary>
        NominalB30Frequency NominalFrequency { get; }
    }
    /// <summary>
    /// Type de charge
    /// </summary>
    [AttrIsLeaf]
    public interface ILoadType : IValue
    {
        LoadType LoadType { get; }
    }
    /// <summary>
    /// Type of the network
    /// </summary>
    [AttrIsLeaf]
    public interface INetworkType : IValue
    {
        NetworkB30Type NetworkType { get; }
    }
    /// <summary>
    /// Rotation de phase
    /// </summary>
    [AttrIsLeaf]
    public interface IPhaseRotation : IValue
    {
        PhaseRotation PhaseRotation { get; }
    }
    /// <summary>
    /// AvailableValues is read-only; SelectedValues holds the services chosen from it.
    /// </summary>
    [AttrIsLeaf]
    public interface IResetServices : ICfg, IValue
    {
        List<IResetService> AvailableValues { get; }

        List<IResetService> SelectedValues { get; set; }
    } 
    /// <summary>
    /// Active Energy Meter
    /// </summary>
    [AttrIsLeaf]
    public interface ITariffInProgress : ICfg, IValue
    {
        /// <summary>
        /// Read-only number of tariffs.
        /// </summary>
        int TariffCount { get; }

        /// <summary>
        /// Settable active tariff number.
        /// </summary>
        int CurrentTariffNumber { get; set; }
    }
    /// <summary>
    /// List Of Trend Configuration
    /// </summary>    
    [AttrIsLeaf]
    public interface ITrendsConfig : IValue
    {
        /// <summary>
        /// Read-only list of trend configurations.
        /// </summary>
        List<ITrendConfig> TrendsConfig { get; }
    }
}
