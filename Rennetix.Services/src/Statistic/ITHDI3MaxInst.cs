namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI3MaxInst (type marker)
    /// </summary>
    public interface ITHDI3MaxInst
    {
    }
}
