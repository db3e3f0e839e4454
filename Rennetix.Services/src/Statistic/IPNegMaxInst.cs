namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type PNegMaxInst (type marker)
    /// </summary>
    public interface IPNegMaxInst
    {
    }
}
