namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type CustomImpulseMeters (type marker)
    /// </summary>
    public interface ICustomImpulseMeters
    {
    }
}
