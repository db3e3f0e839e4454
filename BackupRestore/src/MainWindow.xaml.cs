/*
 * Runs a backup or restore of a user-chosen folder through the BackupRestoreManager singleton and
 * shows its progress in this window. The constructor subscribes to the manager's ProgressMessage
 * and ProgressPercent streams. Their callbacks may run off the UI thread, so each display helper
 * re-invokes itself through the Dispatcher. _backupFolder is shared by the folder dialog, the text
 * box handler and both command handlers, which read it at click time. When the percent stream
 * completes, the progress bar is hidden.
 */
using System;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Ixvetia.WebView.BackupRestore.Common;
using log4net;

namespace BackupRestore
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Relative default that stays in use until the user picks or types a folder.
        /// </summary>
        private string _backupFolder = "backup";
        private object _synchRoot = new object();
        private ILog _logger = LogManager.GetLogger(typeof(MainWindow));

        public MainWindow()
        {
            // Configures logging before the first log call below, so the launch message is
            // recorded.
            log4net.Config.XmlConfigurator.Configure();

            InitializeComponent();

            _logger.Info("Launch application");
            DisplayProgressMessage("Select the backup or restore folder ...");

            Create();

            BackupRestoreManager.Instance.ProgressMessage.Subscribe((message) => {
                DisplayProgressMessage(message);
            });

            // The completion callback hides the bar, and DisplayProgress shows it again on the
            // next percent value.
            BackupRestoreManager.Instance.ProgressPercent.Subscribe((percent) =>
            {
                DisplayProgress(percent);
            }, () => {
                CompletProgress();
            });

            // Starts hidden; the first percent value makes it visible.
            _progressBar.Visibility = Visibility.Collapsed;
            _progressBar.Minimum = 0;
            _progressBar.Maximum = 100;
            _progressBar.Value = 0;
        }

        private void Create()
        {
        }

        /// <summary>
        /// Exceptions from the awaited Backup are caught here and shown as full exception text in
        /// the status line, so they do not escape the async void handler.
        /// </summary>
        private async void _backupBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resets only the range and value; visibility is left to DisplayProgress and
                // CompletProgress.
                ResetProgressBar();
                await BackupRestoreManager.Instance.Backup(_backupFolder);
                DisplayProgressMessage("Backup done");
            }
            catch (Exception ex)
            {
                DisplayProgressMessage(ex.ToString());
            }
        }

        private async void _restoreBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ResetProgressBar();
                await BackupRestoreManager.Instance.Restore(_backupFolder);
                DisplayProgressMessage("Restore done");
            }
            catch (Exception ex)
            {
                DisplayProgressMessage(ex.ToString());
            }
        }

        private void _selectPath_Click(object sender, RoutedEventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _backupFolder = dialog.SelectedPath;
                    _textBox.Text = _backupFolder;

                    _logger.Info($"Select folder '{_backupFolder}'");
                }
            }

            // Runs even when the dialog is cancelled, enabling both buttons with the previous
            // _backupFolder value.
            DisplayProgressMessage("Select 'Backup' or 'Restore' command");
            _backupBtn.IsEnabled = true;
            _restoreBtn.IsEnabled = true;
        }

        private void ResetProgressBar()
        {
            _progressBar.Minimum = 0;
            _progressBar.Maximum = 100;
            _progressBar.Value = 0;
        }

        private void DisplayProgress(int percent)
        {
            // Off the UI thread, Invoke blocks the caller until the recursive call runs on the
            // dispatcher thread, where CheckAccess passes.
            if (this.Dispatcher.CheckAccess())
            {
                if (_progressBar.Visibility != Visibility.Visible)
                    _progressBar.Visibility = Visibility.Visible;
                _progressBar.Value = percent;
            }
            else
            {
                this.Dispatcher.Invoke(() => {
                    DisplayProgress(percent);
                });
            }
        }

        private void CompletProgress()
        {
            if (this.Dispatcher.CheckAccess())
            {
                _progressBar.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.Dispatcher.Invoke(() => {
                    CompletProgress();
                });
            }
        }

        private void DisplayProgressMessage(string text)
        {
            _logger.Info(text);

            if (this.Dispatcher.CheckAccess())
            {
                _progressInfo.Text = text;
            }
            else
            {
                this.Dispatcher.Invoke(() => {
                    DisplayProgressMessage(text);
                });
            }
        }

        private void _textBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps _backupFolder in step with typed text; after the dialog sets the text, the
            // values already match and nothing changes.
            if (_textBox.Text != _backupFolder)
                _backupFolder = _textBox.Text;
        }
    }
}
