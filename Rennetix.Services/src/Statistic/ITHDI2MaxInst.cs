namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI2MaxInst (type marker)
    /// </summary>
    public interface ITHDI2MaxInst
    {
    }
}
