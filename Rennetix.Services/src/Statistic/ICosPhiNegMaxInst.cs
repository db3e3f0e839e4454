namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type CosPhiNegMaxInst (type marker)
    /// </summary>
    public interface ICosPhiNegMaxInst
    {
    }
}
