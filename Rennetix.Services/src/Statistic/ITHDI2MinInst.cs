namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI2MinInst (type marker)
    /// </summary>
    public interface ITHDI2MinInst
    {
    }
}
