namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P2MaxInst (type marker)
    /// </summary>
    public interface IP2MaxInst
    {
    }
}
