namespace Rennetix.Services.Alarm
{
    public interface IThresholdAlarm
    {
    }
}
