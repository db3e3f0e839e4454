namespace Ixvetia.EnergyServer.DataLogger
{
    using Ixvetia.EnergyServer.Model;
    using System;

    /// <summary>
    /// Describes one pair of backup files, a header and a data file, together with the publication
    /// settings needed to read them back and forward them.
    /// </summary>
    internal class BackupFileEvent
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="BackupFileEvent" /> class.
        /// </summary>
        /// <param name="backupHeaderFile">The backup header file.</param>
        /// <param name="backupDataFile">The backup data file.</param>
        /// <param name="dataPublicationType">Type of the data publication.</param>
        /// <param name="dataAggregationType">Type of the data aggregation.</param>
        /// <param name="transfertCycle">The transfert cycle.</param>
        public BackupFileEvent(string backupHeaderFile, string backupDataFile, DataPublicationType dataPublicationType, DataAggregationType dataAggregationType, TimeSpan transfertCycle, LocalServer localServer)
        {
            HeaderFile = backupHeaderFile;
            DataFile = backupDataFile;
            DataPublication = dataPublicationType;
            DataAggregation = dataAggregationType;
            TransfertCycle = transfertCycle;
            Server = localServer;
        }

        /// <summary>
        /// Gets the backup header file.
        /// </summary>
        /// <value>
        /// The backup header file.
        /// </value>
        public string HeaderFile { get; private set; }

        /// <summary>
        /// Gets the backup data file.
        /// </summary>
        /// <value>
        /// The backup data file.
        /// </value>
        public string DataFile { get; private set; }

        /// <summary>
        /// Copied as is into FileDataLoggerReader so the reader knows which kind of data the files
        /// hold.
        /// </summary>
        public DataPublicationType DataPublication { get; set; }

        public DataAggregationType DataAggregation { get; set; }

        /// <summary>
        /// The logging cycle that was in effect when the files were written.
        /// </summary>
        public TimeSpan TransfertCycle { get; set; }

        public LocalServer Server { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Server must be non-null here, otherwise this throws NullReferenceException.
            return string.Format("DataPublication={0}::DataAggregation={1}::HeaderFile={2}::DataFile={3}::Site={4}::Server={5}", this.DataPublication, this.DataAggregation, this.HeaderFile, this.DataFile, this.Server.SiteName, this.Server.Name);
        }
    }
}
