namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q2MaxInst (type marker)
    /// </summary>
    public interface IQ2MaxInst
    {
    }
}
