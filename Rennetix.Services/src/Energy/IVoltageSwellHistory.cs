namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VoltageSwellHistory (type marker)
    /// </summary>
    public interface IVoltageSwellHistory
    {
    }
}
