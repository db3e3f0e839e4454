namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type SSumMaxInst (type marker)
    /// </summary>
    public interface ISSumMaxInst
    {
    }
}
