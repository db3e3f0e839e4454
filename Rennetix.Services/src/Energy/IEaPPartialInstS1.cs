namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EaPPartialInstS1 (type marker)
    /// </summary>
    public interface IEaPPartialInstS1
    {
    }
}
