namespace Rennetix.Services
{
    /// <summary>
    /// Service type KFactorI2Inst (type marker)
    /// </summary>
    public interface IKFactorI2Inst
    {
    }
}
