namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type InMaxInst (type marker)
    /// </summary>
    public interface IInMaxInst
    {
    }
}
