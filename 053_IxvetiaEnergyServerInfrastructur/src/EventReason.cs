namespace Ixvetia.EnergyServer.Infrastructure
{
    /// <summary>
    /// Numeric values are persisted or compared; append new members, never renumber.
    /// </summary>
    public enum EventReason
    {
        Unknown = 0,
        Communication = 1,
        Login = 2,
        Upload = 3,
        Download = 4,
        Configuration = 5,
        Exception = 6,
        Forbidden = 7,
        Access = 8
    }
}
