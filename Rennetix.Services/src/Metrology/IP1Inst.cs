namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type P1Inst (type marker)
    /// </summary>
    public interface IP1Inst
    {
    }
}
