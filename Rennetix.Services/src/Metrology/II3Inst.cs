namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type I3Inst (type marker)
    /// </summary>
    public interface II3Inst
    {
    }
}
