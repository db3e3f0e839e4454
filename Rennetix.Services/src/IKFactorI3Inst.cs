namespace Rennetix.Services
{
    /// <summary>
    /// Service type KFactorI3Inst (type marker)
    /// </summary>
    public interface IKFactorI3Inst
    {
    }
}
