namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI1DateMinInst (type marker)
    /// </summary>
    public interface ITHDI1DateMinInst
    {
    }
}
