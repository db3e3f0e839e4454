namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI3MinInst (type marker)
    /// </summary>
    public interface ITHDI3MinInst
    {
    }
}
