namespace Rennetix.Services
{
    /// <summary>
    /// Service type AlarmHistory (type marker)
    /// </summary>
    public interface IAlarmHistory
    {
    }
}
