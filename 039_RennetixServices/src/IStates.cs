/*
 * Declares input, output, load and multi-fluid state contracts, most extending IValue. List
 * wrappers group the single states, which are identified by number.
 */
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface IInitialInputState : IInput, IValue
    {
        /// <summary>
        /// InputNumber is a plain int, so the interface bounds neither its range nor its starting
        /// index.
        /// </summary>
        int InputNumber { get; set; }
        InputType InputState { get; set; }
    }

    public interface IInitialOutputState : ICfg, IValue
    {
        bool InitialOutputState { get; set; }
        bool Reset { get; set; }
    }

    public interface IOutputState : IValue
    {
        /// <summary>
        /// The five output flags are independent settable bools, and no member links IsAlarmActive
        /// or IsReset to CurrentState.
        /// </summary>
        bool InitialState { get; set; }
        bool CurrentState { get; set; }
        bool IsReset { get; set; }
        bool IsAlarmActive { get; set; }
        bool IsCommandable { get; set; }
    }

    public interface IStateAvailable : IValue, IInput
    {
        int IONumber { get; set; }
        bool IsAvailable { get; }
    }

    public interface IStateStatus : IValue
    {
        int InputNumber { get; set; }
        /// <summary>
        /// StateStatus is read-only, while InputNumber is settable.
        /// </summary>
        B30StateStatus StateStatus { get; }
    }

    public interface IStates : IValue
    {
        List<IState> States { get; set; }
    }

    public interface IStatesAvailable : IValue, IInput
    {
        List<IStateAvailable> StatesAvailable { get; set; }
    }

    public interface IStatesNumber : IValue
    {
        int StatesNumber { get; set; }
    }

    public interface IStatesStatus : IValue
    {
        List<IStateStatus> StatesStatus { get; set; }
    }

    public interface ILoadAvailable : IValue
    {
        /// <summary>
        /// LoadNumber is an int, not the LoadNumber enum. It is read-only here, while ILoadNumber
        /// makes it settable.
        /// </summary>
        int LoadNumber { get; }
        bool IsAvailable { get; set; }
    }

    public interface ILoadNumber : IValue
    {
        int LoadNumber { get; set; }
    }

    public interface IMultiFluidAvailable : IValue
    {
        int MultiFluidNumber { get; }
        bool IsAvailable { get; set; }
    }

    public interface IMultiFluidNumber : IValue
    {
        int MultiFluidNumber { get; set; }
    }

    public interface IResetService
    {
        /// <summary>
        /// IResetService extends nothing, so it is not an IValue; it carries only a settable list
        /// of parameter names.
        /// </summary>
        List<string> ResetParameters { get; set; }
    }
}
