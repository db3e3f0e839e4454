namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaPPartialInstS2 (type marker)
    /// </summary>
    public interface IEaPPartialInstS2
    {
    }
}
