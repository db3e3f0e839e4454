namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type PNegativeHistory (type marker)
    /// </summary>
    public interface IPNegativeHistory
    {
    }
}
