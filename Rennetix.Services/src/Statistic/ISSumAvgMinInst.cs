namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type SSumAvgMinInst (type marker)
    /// </summary>
    public interface ISSumAvgMinInst
    {
    }
}
