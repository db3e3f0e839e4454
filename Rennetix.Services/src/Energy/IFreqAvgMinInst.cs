namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type FreqAvgMinInst (type marker)
    /// </summary>
    public interface IFreqAvgMinInst
    {
    }
}
