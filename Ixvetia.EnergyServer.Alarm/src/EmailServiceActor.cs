/*
 * Wraps EmailService in an actor so that its calls run one message at a time, and drives the
 * resending of stored mail with a single repeating timer. Each result from the service reschedules
 * that timer. It waits 20 seconds between stored mails while they go out, 5 minutes after a
 * failure, and 30 minutes once mail goes through or nothing is stored.
 */
using Akka.Actor;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;

using System;

namespace Ixvetia.EnergyServer.Alarm
{
  internal class EmailServiceActor : ReceiveActor
  {
    private static readonly Ixvetia.Framework.Logger.ILog _logger = new Ixvetia.Framework.Logger.Log4net.LogFactory().GetLogger(typeof(EmailServiceActor));

    private static readonly TimeSpan IntervalMonitoring = TimeSpan.FromMinutes(30);
    private static readonly TimeSpan IntervalRetry = TimeSpan.FromMinutes(5);
    private static readonly TimeSpan IntervalNextBackup = TimeSpan.FromSeconds(20);

    private EmailService _emailService;
    private ICancelable _cancelBackupTimer;

    public EmailServiceActor()
    {
      _emailService = new EmailService();
      // Starting with the retry interval means mail already stored on disk is first tried after 5
      // minutes.
      StartBackupTimer(IntervalRetry);

      Receive<EmailContentMessage>
      (
        value => HandleEmailContentMessage(value),
        null
      );
      Receive<EmailConfigurationMessage>
      (
        value => _emailService.Configure(value),
        null
      );
      Receive<EmailCleanUpMessage>
      (
        value => _emailService.CleanUp(value),
        null
      );
      Receive<Command>
      (
        command => command == Command.SendBackupFiles,
        _ => HandleCommandSendBackupFiles()
      );
    }

    private void HandleEmailContentMessage(EmailContentMessage emailContentMessage)
    {
      _logger.Debug("HandleEmailContentMessage={0}", emailContentMessage.Subject);
      var result = _emailService.Send(emailContentMessage);
      // A null result, meaning the mail was queued behind stored mail, leaves the current timer
      // running.
      if (result == true)
      {
        StartBackupTimer(IntervalMonitoring);
      }
      else if (result == false)
      {
        StartBackupTimer(IntervalRetry);
      }
    }

    private void HandleCommandSendBackupFiles()
    {
      var result = _emailService.SendBackup();
      if (result == true)
      {
        StartBackupTimer(IntervalNextBackup);
      }
      else if (result == false)
      {
        StartBackupTimer(IntervalRetry);
      }
      else
      {
        StartBackupTimer(IntervalMonitoring);
      }
    }

    private void StartBackupTimer(TimeSpan interval)
    {
      // Only one timer exists at a time, so the old one is cancelled and intervals never overlap;
      // the first tick comes after one full interval, not immediately.
      _cancelBackupTimer.CancelIfNotNull();
      _cancelBackupTimer = EnergyServerActorSystem.Instance.ESActorSystem.Scheduler
        .ScheduleTellRepeatedlyCancelable(interval, interval, Self, Command.SendBackupFiles, ActorRefs.Nobody);
    }

    private enum Command
    {
      SendBackupFiles
    }
  }
}
