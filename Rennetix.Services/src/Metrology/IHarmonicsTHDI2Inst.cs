namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDI2Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDI2Inst
    {
    }
}
