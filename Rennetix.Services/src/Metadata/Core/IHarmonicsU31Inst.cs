namespace Rennetix.Services.Metadata.Core
{
    /// <summary>
    /// Service type HarmonicsU31Inst (type marker)
    /// </summary>
    public interface IHarmonicsU31Inst
    {
    }
}
