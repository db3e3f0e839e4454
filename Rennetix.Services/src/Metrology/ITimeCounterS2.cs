namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type TimeCounterS2 (type marker)
    /// </summary>
    public interface ITimeCounterS2
    {
    }
}
