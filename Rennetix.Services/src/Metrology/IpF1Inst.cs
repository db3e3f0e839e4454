namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type pF1Inst (type marker)
    /// </summary>
    public interface IpF1Inst
    {
    }
}
