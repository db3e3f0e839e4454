namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type I1MaxInst (type marker)
    /// </summary>
    public interface II1MaxInst
    {
    }
}
