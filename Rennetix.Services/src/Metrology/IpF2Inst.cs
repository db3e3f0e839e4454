namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type pF2Inst (type marker)
    /// </summary>
    public interface IpF2Inst
    {
    }
}
