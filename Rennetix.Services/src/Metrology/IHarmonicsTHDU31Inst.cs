namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDU31Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDU31Inst
    {
    }
}
