namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S1MaxInst (type marker)
    /// </summary>
    public interface IS1MaxInst
    {
    }
}
