namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PSumMaxInst (type marker)
    /// </summary>
    public interface IPSumMaxInst
    {
    }
}
