namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDI1Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDI1Inst
    {
    }
}
