namespace Rennetix.Services.Metadata.Core
{
    /// <summary>
    /// Service type HarmonicsU12Inst (type marker)
    /// </summary>
    public interface IHarmonicsU12Inst
    {
    }
}
