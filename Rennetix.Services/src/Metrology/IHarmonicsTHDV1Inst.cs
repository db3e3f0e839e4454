namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDV1Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDV1Inst
    {
    }
}
