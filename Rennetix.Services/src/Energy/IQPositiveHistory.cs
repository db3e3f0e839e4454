namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type QPositiveHistory (type marker)
    /// </summary>
    public interface IQPositiveHistory
    {
    }
}
