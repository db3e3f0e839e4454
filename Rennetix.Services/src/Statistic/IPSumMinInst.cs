namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PSumMinInst (type marker)
    /// </summary>
    public interface IPSumMinInst
    {
    }
}
