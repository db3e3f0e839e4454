namespace Rennetix.Services
{
    /// <summary>
    /// Service type KFactorI1Inst (type marker)
    /// </summary>
    public interface IKFactorI1Inst
    {
    }
}
