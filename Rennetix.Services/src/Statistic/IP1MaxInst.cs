namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type P1MaxInst (type marker)
    /// </summary>
    public interface IP1MaxInst
    {
    }
}
