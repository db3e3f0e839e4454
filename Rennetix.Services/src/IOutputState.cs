/*
 * Describes an output through settable flags for its initial and current state, reset, active
 * alarm, and whether it can be commanded.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// State of an output
    /// </summary>
    public interface IOutputState : IValue
    {
        bool InitialState { get; set; }

        bool CurrentState { get; set; }

        bool IsReset { get; set; }

        bool IsAlarmActive { get; set; }

        bool IsCommandable { get; set; }
    }
}
