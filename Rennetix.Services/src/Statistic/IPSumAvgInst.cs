namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PSumAvgInst (type marker)
    /// </summary>
    public interface IPSumAvgInst
    {
    }
}
