namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EsInst (type marker)
    /// </summary>
    public interface IEsInst
    {
    }
}
