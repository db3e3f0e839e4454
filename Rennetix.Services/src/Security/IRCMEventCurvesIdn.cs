namespace Rennetix.Services.Security
{
    /// <summary>
    /// RCM event curves of Idn (service type marker)
    /// </summary>
    public interface IRCMEventCurvesIdn : IRCMEventCurves
    {
    }
}
