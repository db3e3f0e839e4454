namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI3DateMinInst (type marker)
    /// </summary>
    public interface ITHDI3DateMinInst
    {
    }
}
