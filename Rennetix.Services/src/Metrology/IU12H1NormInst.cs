namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type U12H1NormInst (type marker)
    /// </summary>
    public interface IU12H1NormInst
    {
    }
}
