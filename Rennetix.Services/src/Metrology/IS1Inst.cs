namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type S1Inst (type marker)
    /// </summary>
    public interface IS1Inst
    {
    }
}
