namespace Rennetix.Services.Metadata.Core
{
    /// <summary>
    /// Service type HarmonicsI2Inst (type marker)
    /// </summary>
    public interface IHarmonicsI2Inst
    {
    }
}
