/*
 * Base for the change-detection strategies. Each subclass supplies its logger through GetLogger,
 * which the Logger property calls once and then caches. Each subclass also decides in HasChanged
 * whether a configured element's alarm state moved for a new sample. SetConfig must be called
 * before anything reads Config, which throws InvalidOperationException while no config is set.
 * Exist and ChangeTimeStamp give defaults that subclasses may override.
 */
using log4net;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;
using System;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    public abstract class AbstractServerItChangeDetectionStrategy : IServerItChangeDetectionStrategy
    {
        protected ILog m_Logger;
        protected ILog Logger
        {
            get
            {
                if (m_Logger == null)
                    m_Logger = GetLogger();
                return m_Logger;
            }
        }
        protected abstract ILog GetLogger();

        protected ActionConfigServerItBase m_Config;
        protected ActionConfigServerItBase Config
        {
            get
            {
                if (m_Config == null)
                    throw new InvalidOperationException("ActionConfig has not been initialized. Call SetConfig with the appropriate ActionConfigServerItBase before calling this property.");
                return m_Config;
            }
        }

        public AbstractServerItChangeDetectionStrategy()
        { }

        public void SetConfig(ActionConfigServerItBase cfg)
        {
            m_Config = cfg;
        }

        public abstract bool HasChanged(IServerItConfElt serverItConfElt, Rennetix.Services.CValue value);

        public virtual bool Exist(IServerItConfElt serverItConfElt, CValue value)
        {
            return true;
        }

        /// <summary>
        /// DateTime.MinValue counts as an unset date, so a null value or one never stamped falls
        /// back to the current local time.
        /// </summary>
        public virtual DateTime ChangeTimeStamp(IServerItConfElt serverItConfElt, CValue value)
        {
            return (value != null && value.LastUpdateDate != DateTime.MinValue) ? value.LastUpdateDate : DateTime.Now;
        }

    }
}
