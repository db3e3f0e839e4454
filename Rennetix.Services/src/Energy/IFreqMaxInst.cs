namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type FreqMaxInst (type marker)
    /// </summary>
    public interface IFreqMaxInst
    {
    }
}
