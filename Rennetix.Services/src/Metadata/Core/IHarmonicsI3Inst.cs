namespace Rennetix.Services.Metadata.Core
{
    /// <summary>
    /// Service type HarmonicsI3Inst (type marker)
    /// </summary>
    public interface IHarmonicsI3Inst
    {
    }
}
