namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type THDI1MaxInst (type marker)
    /// </summary>
    public interface ITHDI1MaxInst
    {
    }
}
