namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI2DateMinInst (type marker)
    /// </summary>
    public interface ITHDI2DateMinInst
    {
    }
}
