namespace Rennetix.Services.Alarm
{
    /// <summary>
    /// Service type ChannelBasicAlarms (type marker)
    /// </summary>
    public interface IChannelBasicAlarms
    {
    }
}
