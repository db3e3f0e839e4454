namespace Rennetix.Modules.Notifier
{
    /// <summary>
    /// Tells registered clients that a service value changed.
    /// </summary>
    public interface INotifier
    {
        event ServiceUpdated ServiceUpdated;
    }
}
