/*
 * Decides, for each configuration element and CValue, whether a value exists, whether it has
 * changed and its change time; SetConfig supplies the action configuration.
 */
using Rennetix.Services;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    public interface IServerItChangeDetectionStrategy
    {
        bool HasChanged(IServerItConfElt serverItConfElt, CValue value);

        System.DateTime ChangeTimeStamp(IServerItConfElt serverItConfElt, CValue value);

        void SetConfig(ActionConfigServerItBase cfg);

        bool Exist(IServerItConfElt serverItConfElt, CValue value);
    }
}
