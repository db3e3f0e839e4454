namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type TotalImpulseMeters (type marker)
    /// </summary>
    public interface ITotalImpulseMeters
    {
    }
}
