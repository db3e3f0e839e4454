namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P2MinInst (type marker)
    /// </summary>
    public interface IP2MinInst
    {
    }
}
