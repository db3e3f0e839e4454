namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type VnAvgMaxInst (type marker)
    /// </summary>
    public interface IVnAvgMaxInst
    {
    }
}
