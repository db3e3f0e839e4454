namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDInMinInst (type marker)
    /// </summary>
    public interface ITHDInMinInst
    {
    }
}
