namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type TimeCounterPartial (type marker)
    /// </summary>
    public interface ITimeCounterPartial
    {
    }
}
