namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type PartialImpulseMeters (type marker)
    /// </summary>
    public interface IPartialImpulseMeters
    {
    }
}
