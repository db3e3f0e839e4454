namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type V1Inst (type marker)
    /// </summary>
    public interface IV1Inst
    {
    }
}
