namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PSumAvgMaxInst (type marker)
    /// </summary>
    public interface IPSumAvgMaxInst
    {
    }
}
