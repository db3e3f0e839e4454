namespace Ixvetia.EnergyServer.Logger.Manager
{
    using Framework.Logger.Client.Log;
    using Framework.Logger.Client.Mqtt;
    using Framework.MQTT;
    using System;
    using System.ComponentModel;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;

    /// <summary>
    /// MainWindow class
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        #region // ========================= PUBLIC EVENTS =========================

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region // ====================== PRIVATE CONSTANTS ========================

        /// <summary>
        /// MQTT client identifier
        /// </summary>
        private const string _clientId = "ixvetia-logger-manager";

        #endregion

        #region // ======================= PRIVATE FIELDS ==========================

        /// <summary>
        /// MQTT client
        /// </summary>
        private MQTTClient _mqttClient;

        /// <summary>
        /// Current log level
        /// </summary>
        private string _currentLogLevel = LogLevel.None.ToString();

        #endregion

        #region // ====================== PUBLIC PROPERTIES ========================

        /// <summary>
        /// Current log level
        /// </summary>
        public string CurrentLogLevel
        {
            get { return _currentLogLevel; }
            set
            {
                // Raising PropertyChanged only on a real change keeps repeated announces of the
                // same level from refreshing the binding.
                if (value != _currentLogLevel)
                {
                    _currentLogLevel = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        #endregion

        #region // ======================= CONSTRUCTORS ============================

        /// <summary>
        /// Creates a new instance of MainWindow class
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();

            // The window is its own binding source, so the label's CurrentLogLevel binding
            // resolves to the property on this class.
            DataContext = this;

            _mqttClient = new MQTTClient();
            _mqttClient.Connect(_clientId);

            // Handler is attached before subscribing and before the ask is published, so a reply
            // that arrives right after the ask still reaches it. Filtering uses StartsWith, so any
            // topic that begins with the announce topic also matches.
            _mqttClient.OnMessage.Where(args => args.Topic.StartsWith(Topics.LogAnnounceLevel)).Subscribe(
                onNext: onNext => {
                    // The label shows whatever level the last announce message carried. That
                    // includes the one this window publishes itself, since it is subscribed to the
                    // same topic it announces on.
                    CurrentLogLevel = onNext.MessageAs<LogAnnounceLevelMessageDto>().Level.ToString();
                },
                onError: onError => { },
                onCompleted: () => { }
            );

            SubscribeToTopics();

            // Must run after SubscribeToTopics: replies come back on the announce topic, and a
            // reply published before that subscription exists would not be received.
            AskForCurrentMaxLogLevel();
        }

        #endregion

        #region // ======================== UI HANDLERS ============================

        /// <summary>
        /// Button level none click
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonLevelNone(object sender, RoutedEventArgs e)
        {
            ButtonLevel(LogLevel.None);
        }

        /// <summary>
        /// Button level fatal click
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonLevelFatal(object sender, RoutedEventArgs e)
        {
            ButtonLevel(LogLevel.Fatal);
        }

        /// <summary>
        /// Button level error click
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonLevelError(object sender, RoutedEventArgs e)
        {
            ButtonLevel(LogLevel.Error);
        }

        /// <summary>
        /// Button level warn click
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonLevelWarn(object sender, RoutedEventArgs e)
        {
            ButtonLevel(LogLevel.Warn);
        }

        /// <summary>
        /// Button level info click
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonLevelInfo(object sender, RoutedEventArgs e)
        {
            ButtonLevel(LogLevel.Info);
        }

        /// <summary>
        /// Button level debug click
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonLevelDebug(object sender, RoutedEventArgs e)
        {
            ButtonLevel(LogLevel.Debug);
        }

        /// <summary>
        /// Button level all click
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonLevelAll(object sender, RoutedEventArgs e)
        {
            ButtonLevel(LogLevel.All);
        }

        #endregion

        #region // ======================== PUBLIC METHODS =========================

        /// <summary>
        /// Notifies that a property has changed
        /// </summary>
        /// <param name="propertyName">C# caller method name</param>
        protected virtual void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // With the default CallerMemberName, calling this from the CurrentLogLevel setter
            // raises the event for "CurrentLogLevel", which is the name the label binds to.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region // ======================= PRIVATE METHODS =========================

        /// <summary>
        /// Subscribes to mqtt topics
        /// </summary>
        private void SubscribeToTopics()
        {
            _mqttClient.Subscribe(Topics.LogAnnounceLevel, QoSLevel.AtMostOnce);
        }

        /// <summary>
        /// Asks to workers for current max log level
        /// </summary>
        private void AskForCurrentMaxLogLevel()
        {
            // The client identifier is sent along with the ask.
            _mqttClient.Publish(Topics.LogAskLevel, new LogAskLevelMessageDto(_clientId));
        }

        /// <summary>
        /// Announces to workers the new log level
        /// </summary>
        /// <param name="level">The log level to announce.</param>
        private void AnnounceLogLevel(LogLevel level)
        {
            _mqttClient.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(level));
        }

        /// <summary>
        /// Handles a button click for level set
        /// </summary>
        /// <param name="level">The log level to set.</param>
        private void ButtonLevel(LogLevel level)
        {
            // The label is not set here; it only changes when an announce message comes back
            // through the subscription.
            AnnounceLogLevel(level);
        }

        #endregion
    }
}
