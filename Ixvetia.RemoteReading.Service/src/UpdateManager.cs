/*
 * Runs a one-time device alarm update at start when the Update.ini marker file exists, and deletes
 * the file once the update reports completion.
 */
using System;
using System.IO;

namespace Ixvetia.RemoteReading.Service
{
    public class UpdateManager
    {
        /// <summary>
        /// Relative path, resolved against the process's current directory.
        /// </summary>
        private string _updateFile = "Update.ini";

        public void Start()
        {
            Environment.LoggerSupervisor.Info("Start the update manager");

            if (File.Exists(_updateFile))
            {
                DeviceAlarmController.Instance.UpdateAlarms(() =>
                {
                    // The file is removed only in the completion callback, so if the callback
                    // never runs the update is attempted again at the next start.
                    File.Delete(_updateFile);
                    Environment.LoggerSupervisor.Info("Device alarm update done");
                });
            }
            else
            {
                Environment.LoggerSupervisor.Info("No update to perform");
            }
        }

        public void Stop()
        {
            Environment.LoggerSupervisor.Info("Stop the update manager");
        }
    }
}
