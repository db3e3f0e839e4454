namespace Rennetix.Services.Statistic
{
    /// <summary>
    /// Service type Q1MinInst (type marker)
    /// </summary>
    public interface IQ1MinInst
    {
    }
}
