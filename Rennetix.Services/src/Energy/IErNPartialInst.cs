namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErNPartialInst (type marker)
    /// </summary>
    public interface IErNPartialInst
    {
    }
}
