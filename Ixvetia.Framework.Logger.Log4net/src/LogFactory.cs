using System;

namespace Ixvetia.Framework.Logger.Log4net
{
    /// <summary>
    /// Gives loggers that write through log4net's logger of the same name.
    /// </summary>
    public class LogFactory
    {
        public ILog GetLogger(string name)
        {
            return new Log4netLogger(log4net.LogManager.GetLogger(name));
        }

        public ILog GetLogger(Type type)
        {
            return new Log4netLogger(log4net.LogManager.GetLogger(type));
        }
    }
}
