namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VnMaxInst (type marker)
    /// </summary>
    public interface IVnMaxInst
    {
    }
}
