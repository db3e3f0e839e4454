/*
 * Describes one I/O state through a settable identifier plus get-only activity, initial and
 * current state codes, assignment, name and availability.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// State of an I/O
    /// </summary>
    public interface IState : IValue
    {
        string StateID { get; set; }

        int StateActivity { get; }

        int InitialState { get; }

        int CurrentState { get; }

        int Assignment { get; }

        string Name { get; }

        bool Available { get; }
    }
}
