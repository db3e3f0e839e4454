namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VnMinInst (type marker)
    /// </summary>
    public interface IVnMinInst
    {
    }
}
