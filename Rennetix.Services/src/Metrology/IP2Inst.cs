namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type P2Inst (type marker)
    /// </summary>
    public interface IP2Inst
    {
    }
}
