namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDU12Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDU12Inst
    {
    }
}
