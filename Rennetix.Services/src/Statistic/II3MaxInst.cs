namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type I3MaxInst (type marker)
    /// </summary>
    public interface II3MaxInst
    {
    }
}
