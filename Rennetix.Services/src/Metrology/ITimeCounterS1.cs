namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type TimeCounterS1 (type marker)
    /// </summary>
    public interface ITimeCounterS1
    {
    }
}
