namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I1Inst (type marker)
    /// </summary>
    public interface II1Inst
    {
    }
}
