namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VnAvgMinInst (type marker)
    /// </summary>
    public interface IVnAvgMinInst
    {
    }
}
