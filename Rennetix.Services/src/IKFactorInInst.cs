namespace Rennetix.Services
{
    /// <summary>
    /// Service type KFactorInInst (type marker)
    /// </summary>
    public interface IKFactorInInst
    {
    }
}
