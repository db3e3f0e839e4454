namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type SSumMinInst (type marker)
    /// </summary>
    public interface ISSumMinInst
    {
    }
}
