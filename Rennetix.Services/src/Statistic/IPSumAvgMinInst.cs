namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PSumAvgMinInst (type marker)
    /// </summary>
    public interface IPSumAvgMinInst
    {
    }
}
