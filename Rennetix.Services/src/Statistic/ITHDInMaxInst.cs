namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDInMaxInst (type marker)
    /// </summary>
    public interface ITHDInMaxInst
    {
    }
}
