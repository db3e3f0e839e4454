namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type FreqMinInst (type marker)
    /// </summary>
    public interface IFreqMinInst
    {
    }
}
