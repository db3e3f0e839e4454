namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDInDateMinInst (type marker)
    /// </summary>
    public interface ITHDInDateMinInst
    {
    }
}
