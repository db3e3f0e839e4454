namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI1DateMaxInst (type marker)
    /// </summary>
    public interface ITHDI1DateMaxInst
    {
    }
}
