namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EsPartialInstS2 (type marker)
    /// </summary>
    public interface IEsPartialInstS2
    {
    }
}
