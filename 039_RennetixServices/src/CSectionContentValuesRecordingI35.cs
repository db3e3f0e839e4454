using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Rennetix.Services
{
    /// <summary>
    /// Adds device-specific settings to the values-recording section.
    /// </summary>
    [DataContract]
    public class CSectionContentValuesRecordingI35:CSectionContentValuesRecording
    {
        /// <summary>
        /// Contents of the device Specific section - I35 measurement section
        /// </summary>
        #region Specific settings
        private SpecificSettingsTI _specificSettings;
        /// <summary>
        /// Gets or sets the specific settings
        /// </summary>
        [DataMember]
        public SpecificSettingsTI SpecificSettings
        {
            get { return _specificSettings; }
            set { _specificSettings = value; }
        }
        #endregion

        /// <summary>
        /// SpecificSettings stays null until it is set or deserialized.
        /// </summary>
        public CSectionContentValuesRecordingI35()
        {
        }

    }
}
