namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type PPositiveHistoryLine1 (type marker)
    /// </summary>
    public interface IPPositiveHistoryLine1
    {
    }
}
