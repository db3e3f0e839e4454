namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q1MaxInst (type marker)
    /// </summary>
    public interface IQ1MaxInst
    {
    }
}
