namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type SSumAvgMaxInst (type marker)
    /// </summary>
    public interface ISSumAvgMaxInst
    {
    }
}
