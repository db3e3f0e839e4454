namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI1MinInst (type marker)
    /// </summary>
    public interface ITHDI1MinInst
    {
    }
}
