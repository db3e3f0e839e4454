namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type PPositiveHistory (type marker)
    /// </summary>
    public interface IPPositiveHistory
    {
    }
}
