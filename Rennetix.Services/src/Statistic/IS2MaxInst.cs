namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S2MaxInst (type marker)
    /// </summary>
    public interface IS2MaxInst
    {
    }
}
