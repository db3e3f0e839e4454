namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type EsPartialInstS1 (type marker)
    /// </summary>
    public interface IEsPartialInstS1
    {
    }
}
