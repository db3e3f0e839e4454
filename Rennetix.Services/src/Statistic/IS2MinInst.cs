namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type S2MinInst (type marker)
    /// </summary>
    public interface IS2MinInst
    {
    }
}
