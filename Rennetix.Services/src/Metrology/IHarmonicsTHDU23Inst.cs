namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDU23Inst (type marker)
    /// </summary>
    public interface IHarmonicsTHDU23Inst
    {
    }
}
