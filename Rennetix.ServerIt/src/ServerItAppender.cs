/*
 * A log4net appender that sends each logging event to a remote service. Append maps the log4net
 * level onto a five-step local scale, then LogToServerIt opens a client for that one event and
 * sends a LogRecord tagged with a fixed service type name and this machine's host name. A false
 * result from the service is reported through this class's own log4net logger.
 */
using log4net;
using log4net.Core;
using System;
using System.Net;
using log4net.Appender;
using Fenvovio.ServerIT.Services.InputFacade;


namespace Rennetix.ServerIt
{
  public class ServerItAppender : AppenderSkeleton
  {
    #region Fields
    private enum ServerItLogEventType
    {
      Evenement = 0,
      Message = 1
    }

    private enum ServerItLogLevel
    {
      Trace = 0,
      Debug = 1,
      Info = 2,
      Error = 3,
      Fatal = 4
    }

    private const string SERVICE_TYPE_NAME = "IXVETIA-DCS";

    private static ILog s_logger = LogManager.GetLogger(typeof(ServerItAppender));
    /// <summary>
    /// Read once per process and used as the Source of every record.
    /// </summary>
    private static string s_logSource = Dns.GetHostName();
    private string _endPointConfigurationName;
    #endregion

    #region Constructor
    public ServerItAppender()
    {
      EndPointConfigurationName = string.Empty;
    }
    #endregion

    #region Public Methods
    public string EndPointConfigurationName
    {
      get
      {
        return _endPointConfigurationName;
      }
      set
      {
        _endPointConfigurationName = value;
      }
    }
    #endregion

    #region Protected Methods

    protected override void Append(LoggingEvent loggingEvent)
    {
      ServerItLogLevel logLevel = Convert(loggingEvent.Level);
      LogToServerIt(logLevel, s_logSource, loggingEvent.RenderedMessage, loggingEvent.TimeStamp);
    }

    private void LogToServerIt(ServerItLogLevel level, string source, string message, DateTime timeStamp)
    {
      // A client is created and disposed for each event. A null or empty endpoint name uses the
      // parameterless constructor.
      using (var serviceManager = string.IsNullOrEmpty(EndPointConfigurationName) ? new ServiceManagementClient() : new ServiceManagementClient(EndPointConfigurationName))
      {
        // The enum values are sent as their names, so EventType is "Message" and EventSubType is a
        // name such as "Error".
        LogRecord logRecord = new LogRecord()
        {
          EventDate = timeStamp,
          EventType = ServerItLogEventType.Message.ToString(),
          EventSubType = level.ToString(),
          Message = message,
          Source = source,
          State = true
        };

        var result = serviceManager.InsertLog(SERVICE_TYPE_NAME, logRecord);
        if (!result)
        {
          s_logger.ErrorFormat("Unable to log::Message={0}", message);
        }
      }
    }

    #endregion

    /// <summary>
    /// Thresholds are checked from highest to lowest, so the first match wins. For example,
    /// Level.Warn is at or above Info but below Error, so it maps to Info. Anything below Debug
    /// keeps the Trace default.
    /// </summary>
    private static ServerItLogLevel Convert(Level level)
    {
      var result = ServerItLogLevel.Trace;

      if (level >= Level.Critical)
      {
        result = ServerItLogLevel.Fatal;
      } 
      else if (level >= Level.Error)
      {
        result = ServerItLogLevel.Error;
      }
      else if (level >= Level.Info)
      {
        result = ServerItLogLevel.Info;
      }
      else if(level >= Level.Debug)
      {
        result = ServerItLogLevel.Debug;
      }

      return result;
    }
  }
}
