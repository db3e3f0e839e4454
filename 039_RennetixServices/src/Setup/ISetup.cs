/*
 * Declares setup contracts that each carry settable values: an auto-addressing byte range, lists
 * of detected and conflicting devices, load definitions, and a set of switch control sections. The
 * switch sections report the command alarm, fault summary, operating mode, position, priority,
 * availability, readiness, source states and tests in progress. Every switch section derives from
 * the same four bases: ICfgSectionControl, ICfgSection, ICfg and IValue.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Services.Setup
{
    #region CfgSectionContentAutoAddressingRange

    [AttrIsLeaf]
    public interface ICfgSectionContentAutoAddressingRange : ICfgSectionAutoDetection, ICfgSection, IValue
    {
        /// <summary>
        /// Byte-typed, so each bound of the range lies between 0 and 255.
        /// </summary>
        byte StartAddress { get; set; }

        byte EndAddress { get; set; }
    }

    #endregion


    #region ICfgSectionContentAutoDetectionDevices

    [AttrIsLeaf]
    public interface ICfgSectionContentAutoDetectionDevices : ICfgSectionAutoDetection, ICfgSection, IValue
    {
        /// <summary>
        /// Detected devices and conflicting devices are kept in two separate lists, and each list
        /// can be replaced whole through its setter.
        /// </summary>
        List<CAutoDetectionDevice> Devices { get; set; }

        List<CConflictedDevice> ConflictedDevices { get; set; }
    }

    #endregion	


    #region ICfLoadDefinition
    [AttrIsLeaf]
    public interface ICfgSectionContentLoadDefinition : ICfgSectionLoads, ICfgSection, IValue
    {
        List<CLoadDefinition> LoadValues { get; set; }
    }
    #endregion

    #region IFreqNominal
    #endregion

    #region ILoadType
    #endregion

    #region INetworkType
    #endregion

    #region IPhaseRotation
    #endregion

    #region ResetServices
    #endregion	

    #region ISwitchCommand
    /// <summary>
    /// Local command with alarm (exchanging, test in cours...) used by commands
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchCommand : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        SwitchCommandAlarm CurrentCommandAlarm { get; set; }
    }
    #endregion

    #region ISwitchFaultSummary
    /// <summary>
    /// TWdSwitch
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchFaultSummary : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        SwitchFaultSummary FaultSummary { get; set; }
    }
    #endregion

    #region ISwitchOperatingMode
    /// <summary>
    /// System operating mode
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchOperatingMode : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        SwitchOperatingMode CurrentOperatingMode { get; set; }
    }    
    #endregion

    #region ISwitchPosition
    /// <summary>
    /// Position of switch reflecting the current position of primary and backup contactors
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchPosition : ICfgSectionControl, ICfgSection, ICfg, IValue
    {

        /// <summary>
        /// SwitchPosition numbers its members implicitly after PositionIn2 = 3, giving Auto = 4,
        /// BlockA = 5, BlockAB = 6 and BlockB = 7.
        /// </summary>
        SwitchPosition CurrentPosition { get; set; }
    }
    #endregion

    #region ISwitchPriority
    /// <summary>
    /// Priority Source
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchPriority : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        /// <summary>
        /// SwitchPriority continues from Source2 = 2, so ATSMode0 = 3, ATSMode1 = 4, ATSMode2 = 5,
        /// and so on up to SOURCE_N_PRIORITY = 8.
        /// </summary>
        SwitchPriority CurrentPriority { get; set; }
    }
    #endregion

    #region ISwitchProductAvailability
    /// <summary>
    /// Priority Source
    /// </summary>
    [AttrIsLeaf]
    public interface ISwitchProductAvailability : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        /// <summary>
        /// After Available = 0x02, the implicit values run AVAILABLE = 3, Asynchronized = 4,
        /// NOT_AVAILABLE = 5 and Synchronized = 6. Available and AVAILABLE are therefore distinct
        /// values.
        /// </summary>
        SwitchProductAvailability ProductAvailability { get; set; }
    }
    #endregion


    #region ISwitchReady
    [AttrIsLeaf]
    public interface ISwitchReady : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        /// <summary>
        /// Uses the same availability enum as ISwitchProductAvailability rather than a separate
        /// readiness type.
        /// </summary>
        SwitchProductAvailability ProductReady { get; set; }

    }
    #endregion

    #region ISwitchSource1State
    [AttrIsLeaf]
    public interface ISwitchSource1State : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        /// <summary>
        /// Both source interfaces share SwitchSourceState, whose implicit members start at ABSENT =
        /// 4 and end at switchTiming = 10.
        /// </summary>
        SwitchSourceState Source1State { get; set; }
    }
    #endregion

    #region ISwitchSource2State
    [AttrIsLeaf]
    public interface ISwitchSource2State : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        SwitchSourceState Source2State { get; set; }

        /// <summary>
        /// SwitchSourceRealTimeState continues from ExercisingTestOffLoad = 6, so ABSENT = 7 and
        /// twopositionopenpriority = 14.
        /// </summary>
        SwitchSourceRealTimeState RealTimeState { get; set; }
    }
    #endregion

    #region ISwitchTestInProgress
    [AttrIsLeaf]
    public interface ISwitchTestInProgress : ICfgSectionControl, ICfgSection, ICfg, IValue
    {
        /// <summary>
        /// Being a list, this property can report several tests at once, or none through an empty
        /// list.
        /// </summary>
        List<SwitchTestInProgress> TestInProgress { get; set; }
    }
    #endregion

    #region ITariffInProgress
    #endregion

    #region ITrendsConfig
    #endregion
}
