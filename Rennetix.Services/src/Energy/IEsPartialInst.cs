namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EsPartialInst (type marker)
    /// </summary>
    public interface IEsPartialInst
    {
    }
}
