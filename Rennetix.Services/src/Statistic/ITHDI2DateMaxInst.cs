namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI2DateMaxInst (type marker)
    /// </summary>
    public interface ITHDI2DateMaxInst
    {
    }
}
