namespace Rennetix.Services.Metadata.Core
{
    /// <summary>
    /// Service type HarmonicsU23Inst (type marker)
    /// </summary>
    public interface IHarmonicsU23Inst
    {
    }
}
