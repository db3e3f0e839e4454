namespace Rennetix.Services.Energy
{
    /// <summary>
    /// Service type SHistory (type marker)
    /// </summary>
    public interface ISHistory
    {
    }
}
