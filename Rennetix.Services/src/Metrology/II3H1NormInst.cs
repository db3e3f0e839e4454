namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I3H1NormInst (type marker)
    /// </summary>
    public interface II3H1NormInst
    {
    }
}
