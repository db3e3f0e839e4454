namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDI3Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDI3Inst
    {
    }
}
