namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type FreqAvgMaxInst (type marker)
    /// </summary>
    public interface IFreqAvgMaxInst
    {
    }
}
