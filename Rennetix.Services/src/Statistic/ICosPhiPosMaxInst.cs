namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type CosPhiPosMaxInst (type marker)
    /// </summary>
    public interface ICosPhiPosMaxInst
    {
    }
}
