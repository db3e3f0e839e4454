namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S1MinInst (type marker)
    /// </summary>
    public interface IS1MinInst
    {
    }
}
