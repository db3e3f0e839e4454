namespace Rennetix.Protocol
{
    /// <summary>
    /// Current state of an input or output as the state strategies report it.
    /// </summary>
    public enum StateValues
    {
        State0 = 0,
        State1 = 1
    }
}
