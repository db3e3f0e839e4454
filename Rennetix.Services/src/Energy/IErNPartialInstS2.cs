namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErNPartialInstS2 (type marker)
    /// </summary>
    public interface IErNPartialInstS2
    {
    }
}
