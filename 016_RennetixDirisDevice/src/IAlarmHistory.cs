namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Service type AlarmHistory (type marker): the alarm history, named by the reset services.
    /// </summary>
    public interface IAlarmHistory
    {
    }
}
