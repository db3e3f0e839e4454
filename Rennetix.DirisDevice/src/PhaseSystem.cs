namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Phase system of the network, numbered as the network type register.
    /// </summary>
    public enum PhaseSystem
    {
        ThreePhase3Wire = 3
    }
}
