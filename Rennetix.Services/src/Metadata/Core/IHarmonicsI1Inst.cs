namespace Rennetix.Services.Metadata.Core
{
    /// <summary>
    /// Service type HarmonicsI1Inst (type marker)
    /// </summary>
    public interface IHarmonicsI1Inst
    {
    }
}
