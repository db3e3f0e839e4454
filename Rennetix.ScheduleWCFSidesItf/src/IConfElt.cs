namespace Rennetix.ScheduleWCFSidesItf
{
    /// <summary>
    /// Marks an element of configuration that an action config holds (e.g. a ServerIt element).
    /// </summary>
    public interface IConfElt
    {
    }
}
