namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI3DateMaxInst (type marker)
    /// </summary>
    public interface ITHDI3DateMaxInst
    {
    }
}
