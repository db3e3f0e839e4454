namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type V2Inst (type marker)
    /// </summary>
    public interface IV2Inst
    {
    }
}
