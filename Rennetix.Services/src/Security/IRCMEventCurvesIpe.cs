namespace Rennetix.Services.Security
{
    /// <summary>
    /// RCM event curves of Ipe (service type marker)
    /// </summary>
    public interface IRCMEventCurvesIpe : IRCMEventCurves
    {
    }
}
