namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErNPartialInstS1 (type marker)
    /// </summary>
    public interface IErNPartialInstS1
    {
    }
}
