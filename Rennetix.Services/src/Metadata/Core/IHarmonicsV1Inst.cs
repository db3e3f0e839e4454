namespace Rennetix.Services.Metadata.Core
{
    /// <summary>
    /// Service type HarmonicsV1Inst (type marker)
    /// </summary>
    public interface IHarmonicsV1Inst
    {
    }
}
