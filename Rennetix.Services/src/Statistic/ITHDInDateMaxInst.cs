namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDInDateMaxInst (type marker)
    /// </summary>
    public interface ITHDInDateMaxInst
    {
    }
}
