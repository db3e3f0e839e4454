namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type V1H1NormInst (type marker)
    /// </summary>
    public interface IV1H1NormInst
    {
    }
}
