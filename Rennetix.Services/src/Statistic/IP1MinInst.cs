namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P1MinInst (type marker)
    /// </summary>
    public interface IP1MinInst
    {
    }
}
