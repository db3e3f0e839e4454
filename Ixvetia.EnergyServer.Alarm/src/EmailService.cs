/*
 * Sends alarm emails over SMTP and, when a send fails, stores the message as a JSON file in the
 * report folder so it can be resent later. A delivery state is chosen at construction from whether
 * such files already exist. It decides whether Send tries SMTP at once or only queues the message
 * to disk. SendBackup resends one stored file per call and returns the service to direct sending
 * once none remain. Configure must be called before any send can succeed, and CleanUp trims old
 * stored files together with their attachments.
 */
using log4net;
using Newtonsoft.Json;
using Ixvetia.Framework.Extension;
using Ixvetia.EnergyServer.Infrastructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Ixvetia.EnergyServer.Alarm
{
  internal class EmailService
  {
    private static ILog _logger = LogManager.GetLogger(typeof(EmailService));

    private EmailConfigurationMessage _emailConfiguration;
    /// <summary>
    /// SendMail tries SMTP directly; SendBackupMail means stored mail is waiting, so new mail is
    /// saved to disk rather than sent ahead of it.
    /// </summary>
    private DeliveryState _emailDeliveryState;

    public EmailService()
    {
      // Stored files left in the folder mean the service starts in backup mode, so they go out
      // before any new mail.
      _emailDeliveryState = RetrievesBackupEmails().Any() ? DeliveryState.SendBackupMail : DeliveryState.SendMail;
    }

    internal void Configure(EmailConfigurationMessage emailConfiguration)
    {
      _logger.DebugFormat("Configure::Message='{0}'", emailConfiguration);
      // Nothing is checked here; a null configuration, or one without a sender, makes every later
      // send return false.
      _emailConfiguration = emailConfiguration;
    }

    /// <summary>
    /// Files are ordered newest first by creation time; the newest MinBackupReports are kept.
    /// Example: 10 files, MinBackupReports 3, so up to 7 oldest are candidates, deleted only if
    /// last written before now minus BackupTime.
    /// </summary>
    internal void CleanUp(EmailCleanUpMessage value)
    {
      var removeDate = DateTime.Now - value.BackupTime;
      // ToList runs the whole query before the first delete, so files are not removed while the
      // directory is still being enumerated.
      RetrievesBackupEmails()
        .Select(fileName => new FileInfo(fileName))
        .OrderByDescending(item => item.CreationTime)
        .Skip(value.MinBackupReports)
        .Where(fileInfo => fileInfo.LastWriteTime < removeDate)
        .ToList()
        .ForEach(fileInfo => DeleteReportFiles(fileInfo))
      ;
    }

    internal bool? Send(EmailContentMessage message)
    {
      return Send(message, false);
    }

    /// <summary>
    /// Returns true if one backup file was sent and deleted, false if it failed and stays on disk
    /// (or its JSON could not be read and it was deleted), and null when no backup remains, which
    /// also returns the service to direct sending.
    /// </summary>
    internal bool? SendBackup()
    {
      bool? result = null;
      _logger.DebugFormat("SendBackup::DeliveryState={0}", _emailDeliveryState);
      // Takes whichever stored file the directory listing yields first; only one file is handled
      // per call.
      var backupFileName = RetrievesBackupEmails().FirstOrDefault();
      if (!backupFileName.IsNullOrEmpty())
      {
        // A file of corrupt or truncated JSON, or JSON null, makes the send fail and the file is
        // removed, as it can never be sent and would hold back the mail queued behind it.
        var mailContent = DeserializeEmailContentMessage(backupFileName);
        result = mailContent != null ? Send(mailContent, true) : false;
        if (result == true || mailContent == null)
        {
          DeleteFile(backupFileName);
        }
      }
      else
      {
        // Apart from construction, an empty folder is the only way the state returns to SendMail.
        _emailDeliveryState = DeliveryState.SendMail;
      }
      return result;
    }

    internal bool? Send(EmailContentMessage message, bool backupMail)
    {
      var result = new bool?(false);
      _logger.DebugFormat("Send::Message={0}::Backup={1}::DeliveryState={2}", message.Subject, backupMail, _emailDeliveryState);
      // Backup mail is always attempted, whatever the state, since it comes from the stored queue
      // itself.
      if ((_emailDeliveryState == DeliveryState.SendMail) || backupMail)
      {
        result = new bool?(SendEmailContentMessage(message));
        if (result == false)
        {
          // A failure switches to queueing; a new message is written to disk, while a failed
          // backup mail is not written again because its file is kept.
          _emailDeliveryState = DeliveryState.SendBackupMail;
          SaveEmailContentMessage(message, (backupMail == false));
        }
        else
        {
          EnergyServerLogger.Instance.Info(LogSubjects.Email, $"Email '{message.Subject}' sended.", _logger);
          // The attachment is removed only after a successful send, since a queued mail still
          // refers to it.
          DeleteAtttachedFile(message);
        }
      }
      else
      {
        // Null tells the caller the mail was queued behind stored mail without any SMTP attempt.
        result = null;
        SaveEmailContentMessage(message, (backupMail == false));
      }
      return result;
    }

    private bool SendEmailContentMessage(EmailContentMessage mailContent)
    {
      var result = false;
      _logger.DebugFormat("SendEmailContentMessage::_emailDeliveryState={0}", _emailDeliveryState);
      // Returns false with no SMTP attempt when there is no content or no configuration, or when
      // CreateMailMessage returns null because no sender is set.
      if (mailContent != null && _emailConfiguration != null)
      {
        using (var email = CreateMailMessage(mailContent))
        {
          if (email != null)
          {
            result = SendMailMessage(email);
          }
        }
      }
      return result;
    }

    private MailMessage CreateMailMessage(EmailContentMessage emailContent)
    {
      _logger.DebugFormat("CreateMailMessage::mailContent={0}", emailContent);
      MailMessage email = null;
      if (emailContent != null && _emailConfiguration != null && !_emailConfiguration.From.IsNullOrEmpty())
      {
        email = new MailMessage();
        email.From = new MailAddress(_emailConfiguration.From);
        email.To.AddRange(_emailConfiguration.Recipients.Select(item => new MailAddress(item)));
        email.Subject = emailContent.Subject;
        email.IsBodyHtml = emailContent.IsBodyHtml;
        email.Body = emailContent.Body;
        if (!emailContent.AttachedFile.IsNullOrEmpty())
        {
          if (File.Exists(emailContent.AttachedFile))
          {
            email.Attachments.Add(new Attachment(emailContent.AttachedFile));
          }
          else
          {
            // A missing attachment is only logged; the mail is still built and sent without it.
            _logger.ErrorFormat("Unable to find the file '{0}'", emailContent.AttachedFile);
          }
        }
      }
      else
      {
        _logger.ErrorFormat("Unable to create the message::Content={0}::Configuration={1}", emailContent, _emailConfiguration);
      }
      return email;
    }

    private EmailContentMessage DeserializeEmailContentMessage(string backupFileName)
    {
      _logger.DebugFormat("DeserializeEmailContentMessage::backupFileName='{0}'", backupFileName);
      EmailContentMessage mailContent = null;
      try
      {
        using (var reader = new StreamReader(backupFileName))
        {
          // Only JsonException is caught, so a failure to open or read the file reaches the
          // caller.
          mailContent = JsonConvert.DeserializeObject<EmailContentMessage>(reader.ReadToEnd());
        }
      }
      catch (JsonException ex)
      {
        _logger.Error($"Unable to read the email content in file '{backupFileName}'.", ex);
      }
      return mailContent;
    }

    private void SaveEmailContentMessage(EmailContentMessage message, bool backup)
    {
      if (backup)
      {
        EnergyServerLogger.Instance.Warn(LogSubjects.Email, $"The mail '{message.Subject}' is backed up.", _logger);
        string content = string.Empty;
        try
        {
          var now = DateTime.Now;
          // Fourteen zero-padded digits, year down to second, so file names compare in time order.
          var datetimeStr = $"{now.Year:0000}{now.Month:00}{now.Day:00}{now.Hour:00}{now.Minute:00}{now.Second:00}";
          // The name must match the pattern in RetrievesBackupEmails, or the file would never be
          // resent or cleaned up.
          content = $@"{AlarmManager.ReportFolder}\EmailContentMessage_{datetimeStr}.json";

          var contentJsonStr = JsonConvert.SerializeObject(message);

          using (var writer = new StreamWriter(content))
          {
            writer.Write(contentJsonStr);
          }
        }
        catch (Exception ex)
        {
          // A write failure is logged and not rethrown, so Send still returns its result.
          _logger.Error($"Unable to save the email content in file '{content}'.", ex);
        }
      }
    }

    private bool SendMailMessage(MailMessage email)
    {
      // Starts true so that a partial recipient failure, which leaves it unchanged, still counts
      // as sent.
      var result = true;

      _logger.DebugFormat("SendMailMessage::Subject='{0}'", email.Subject);
      SmtpClient client = new SmtpClient(_emailConfiguration.SmtpServerAddress, _emailConfiguration.SmtpServerPort);

      // Credentials are set only when both user name and password are non-empty; otherwise the
      // client sends without them.
      if (!_emailConfiguration.UserName.IsNullOrEmpty() && !_emailConfiguration.UserPassword.IsNullOrEmpty())
      {
        client.Credentials = new NetworkCredential(_emailConfiguration.UserName, _emailConfiguration.UserPassword);
      }

      try
      {
        client.EnableSsl = _emailConfiguration.EnableSSL;
        client.Send(email);
        _logger.DebugFormat("SendMailMessage::Done::Subject='{0}'", email.Subject);
      }
      catch (SmtpFailedRecipientsException ex)
      {
        // Only when every recipient failed is the send a failure; e.g. 3 recipients with 2
        // rejected leaves result true, so the mail is neither queued nor resent.
        if (ex.InnerExceptions.Length == email.To.Count)
        {
          result = false;
        }

        StringBuilder message = new StringBuilder(string.Format("Failed to deliver message '{0}' to '{1}'", email.Subject, ex.InnerExceptions[0].FailedRecipient));
        for (int i = 1; i < ex.InnerExceptions.Length; i++)
        {
          message.AppendFormat(", {0}", ex.InnerExceptions[i].FailedRecipient);
        }

        LogException(message.ToString(), ex);
      }
      catch (SmtpFailedRecipientException ex)
      {
        // This handler comes after the one for the plural exception because that type derives from
        // this one, and the more specific catch must come first.
        LogException(string.Format("Unable to send the mail '{0}' to {1}.Reason : {2}.", email.Subject, ex.FailedRecipient, ex.StatusCode), ex);
        result = false;
      }
      catch (Exception ex)
      {
        // Any other exception, for example a connection or authentication error, counts as a
        // failed send.
        LogException(string.Format("Unable to send the mail '{0}'. ", email.Subject), ex);
        result = false;
      }
      return result;
    }

    private static void DeleteAtttachedFile(EmailContentMessage mailContent)
    {
      _logger.DebugFormat("DeleteAtttachedFile::AttachedFile={0}", mailContent.AttachedFile);
      if (!mailContent.AttachedFile.IsNullOrEmpty())
      {
        DeleteFile(mailContent.AttachedFile);
      }
    }

    private static void DeleteFile(string fileName)
    {
      _logger.DebugFormat("DeleteFile::fileName={0}", fileName);
      try
      {
        File.Delete(fileName);
        _logger.Debug("DeleteFile::File deleted");
      }
      catch (Exception ex)
      {
        _logger.Error($"Unable to delete the file '{fileName}'", ex);
      }
    }

    private static void LogException(string message, Exception ex)
    {
      StringBuilder error = new StringBuilder(message);
      // Appends the message of each exception in the inner chain, with no separator between them.
      CreateExceptionMessage(ex, error);
      EnergyServerLogger.Instance.Error(LogSubjects.Email, error.ToString(), _logger);
    }

    private static void CreateExceptionMessage(Exception ex, StringBuilder error)
    {
      if (ex != null)
      {
        error.Append(ex.Message);
        CreateExceptionMessage(ex.InnerException, error);
      }
      else
      {
        // At the end of the chain the collected text is also written to this class's own logger,
        // before LogException passes it to EnergyServerLogger.
        _logger.Error(error);
      }
    }

    private IEnumerable<string> RetrievesBackupEmails()
    {
      // The same file pattern identifies stored mail for the constructor, SendBackup and CleanUp.
      return Directory.EnumerateFiles(AlarmManager.ReportFolder, "*EmailContentMessage_*.json");
    }

    private void DeleteReportFiles(FileInfo fileInfo)
    {
      var reportDate = Path.GetFileNameWithoutExtension(fileInfo.Name).Split('_').LastOrDefault();

      // The JSON is read before its file is deleted so that the attachment path is still known.
      var emailContent = DeserializeEmailContentMessage(fileInfo.FullName);
      DeleteFile(fileInfo.FullName);
      DeleteFile(emailContent?.AttachedFile);
    }

    internal enum DeliveryState
    {
      SendMail,
      SendBackupMail,
    }
  }
}
