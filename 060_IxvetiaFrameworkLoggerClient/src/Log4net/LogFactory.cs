namespace Ixvetia.Framework.Logger.Log4net
{
    using System;

    /// <summary>
    /// Hands out loggers written through log4net.
    /// </summary>
    public class LogFactory
    {
        public ILog GetLogger(Type type)
        {
            return new Log(global::log4net.LogManager.GetLogger(type));
        }

        public ILog GetLogger(string name)
        {
            return new Log(global::log4net.LogManager.GetLogger(name));
        }
    }
}
