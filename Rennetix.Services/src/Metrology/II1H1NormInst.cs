namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I1H1NormInst (type marker)
    /// </summary>
    public interface II1H1NormInst
    {
    }
}
