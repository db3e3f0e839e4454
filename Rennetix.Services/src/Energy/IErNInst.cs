namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type ErNInst (type marker)
    /// </summary>
    public interface IErNInst
    {
    }
}
