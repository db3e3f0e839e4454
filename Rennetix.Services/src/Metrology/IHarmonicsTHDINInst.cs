namespace Rennetix.Services.Metrology
{
    /// <summary>
    /// Service type HarmonicsTHDINInst (type marker)
    /// </summary>
    public interface IHarmonicsTHDINInst
    {
    }
}
