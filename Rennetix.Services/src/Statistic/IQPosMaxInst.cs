namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type QPosMaxInst (type marker)
    /// </summary>
    public interface IQPosMaxInst
    {
    }
}
