namespace Rennetix.Services
{
    /// <summary>
    /// Service type Avg (type marker)
    /// </summary>
    public interface IAvg
    {
    }
}
