namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type VnH1AngleInst (type marker)
    /// </summary>
    public interface IVnH1AngleInst
    {
    }
}
