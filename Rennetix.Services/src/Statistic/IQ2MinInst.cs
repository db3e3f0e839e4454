namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q2MinInst (type marker)
    /// </summary>
    public interface IQ2MinInst
    {
    }
}
