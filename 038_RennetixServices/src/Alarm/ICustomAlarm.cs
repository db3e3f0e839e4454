namespace Rennetix.Services.Alarm
{
    public interface ICustomAlarm
    {
    }
}
