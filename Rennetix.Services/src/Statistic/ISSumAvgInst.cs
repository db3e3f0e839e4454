namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type SSumAvgInst (type marker)
    /// </summary>
    public interface ISSumAvgInst
    {
    }
}
