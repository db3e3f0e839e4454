namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type S2Inst (type marker)
    /// </summary>
    public interface IS2Inst
    {
    }
}
