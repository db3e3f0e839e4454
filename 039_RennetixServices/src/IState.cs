/*
 * Pairs a settable state identifier with a read-only boolean state.
 */
namespace Rennetix.Services
{
    public interface IState : IValue 
    {
        string StateID { get; set; }

        bool State { get; }
    }
}
