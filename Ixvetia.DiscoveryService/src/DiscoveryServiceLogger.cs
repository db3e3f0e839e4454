/*
 * Writes every message to a shared logger named auto-discovery.service and, when the caller passes
 * its own logger, to that logger as well. The single instance is created eagerly and reached
 * through Instance. The shared log gets only the exception's message, while the caller's logger
 * receives the whole exception.
 */
using Newtonsoft.Json;
using Ixvetia.Framework.Logger;
using Ixvetia.Framework.Logger.Log4net;
using System;

namespace Ixvetia.DiscoveryService
{
    public class DiscoveryServiceLogger
    {
        private static ILog _discoveryLogger = new LogFactory().GetLogger("auto-discovery.service");

        private static DiscoveryServiceLogger _instance = new DiscoveryServiceLogger();
        public static DiscoveryServiceLogger Instance
        {
            get
            {
                return _instance;
            }
        }

        private DiscoveryServiceLogger() { }

        public void Info(string message, ILog logger = null)
        {
            _discoveryLogger.Info(message);
            logger?.Info(message);
        }

        public void Error(string message, Exception e, ILog logger = null)
        {
            // For message "Scan failed" and e.Message "Timeout", the pattern yields "Scan failed.
            // Timeout"; the Fatal overload adds a closing period.
            _discoveryLogger.Error("{0}. {1}", message, e.Message);
            logger?.ErrorException(message, e);
        }

        public void Error(Exception e, ILog logger = null)
        {
            _discoveryLogger.Error("{0}.", e.Message);
            // The caller's logger gets an empty message, so the detail comes only from the
            // exception.
            logger?.ErrorException(string.Empty, e);
        }

        public void Error(string message, ILog logger = null)
        {
            _discoveryLogger.Error(message);
            logger?.Error(message);
        }

        public void Fatal(string message, ILog logger = null)
        {
            _discoveryLogger.Fatal(message);
            logger?.Fatal(message);
        }

        public void Fatal(string message, Exception e, ILog logger = null)
        {
            _discoveryLogger.Fatal("{0}. {1}.", message, e.Message);
            logger?.FatalException(message, e);
        }
    }
}
