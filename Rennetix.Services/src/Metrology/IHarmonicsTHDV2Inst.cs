namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDV2Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDV2Inst
    {
    }
}
