/*
 * Reads back one backup written by the file data logger: a header file holding the EnergyData
 * descriptions and a data file holding one value per line. The identity properties are copied once
 * from a BackupFileEvent in the constructor and never change afterwards. ReadEnergyData and
 * ReadEnergyDataValue can be called independently. DisposeData deletes both files, so it belongs
 * after the values have been fully enumerated.
 */
using Ixvetia.EnergyServer.Framework;

namespace Ixvetia.EnergyServer.DataLogger
{
    using log4net;

    using Ixvetia.EnergyServer.Model;

    using System;
    using System.Collections.Generic;
    using System.IO;

    internal class FileDataLoggerReader : IDataLoggerReader
    {
        readonly string _headerFile;
        readonly string _dataFile;

        private static ILog _logger = LogManager.GetLogger(typeof(FileDataLoggerReader));

        public FileDataLoggerReader(BackupFileEvent backupFileEvent)
        {
            // The event's ToString reads Server.SiteName and Server.Name, and the next lines read
            // Server as well, so the event must carry a server.
            _logger.DebugFormat("ctor FileDataLoggerReader::BackupFileEvent=[{0}]", backupFileEvent);
            IdSite = backupFileEvent.Server.SiteName;
            IdServer = backupFileEvent.Server.Name;
            DataPublication = backupFileEvent.DataPublication;
            DataAggregation = backupFileEvent.DataAggregation;
            TransfertCycle = backupFileEvent.TransfertCycle;
            _headerFile = backupFileEvent.HeaderFile;
            _dataFile = backupFileEvent.DataFile;
        }

        public string IdSite { get; private set; }

        /// <summary>
        /// Gets the id server.
        /// </summary>
        /// <value>
        /// The id server.
        /// </value>
        public string IdServer { get; private set; }

        /// <summary>
        /// Gets the data publication.
        /// </summary>
        /// <value>
        /// The data publication.
        /// </value>
        public DataPublicationType DataPublication { get; private set; }

        public DataAggregationType DataAggregation { get; private set; }


        public TimeSpan TransfertCycle { get; private set; }
        /// <summary>
        /// Reads the energy data.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<EnergyData> ReadEnergyData()
        {
            var serializer = new Serializer();
            // The header path is handed to the project's Serializer, and the list it produces is
            // returned as is.
            List<EnergyData> energyData = serializer.DeserializeWithJsonSerializer<List<EnergyData>>(_headerFile);
            return energyData;
        }

        /// <summary>
        /// Reads the energy data value.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<EnergyDataValue> ReadEnergyDataValue()
        {
            // A null or empty data path yields an empty sequence instead of an error.
            if (!string.IsNullOrEmpty(_dataFile))
            {
                // Because this is an iterator, the file is opened only when enumeration starts and
                // is closed when enumeration ends or the enumerator is disposed; each enumeration
                // reads the file afresh.
                using (StreamReader file = new StreamReader(_dataFile))
                {
                    string line;
                    while ((line = file.ReadLine()) != null)
                    {
                        // A new item is created for each line; a line that fails to parse still
                        // comes back, with Value null and whatever fields were parsed before the
                        // error.
                        EnergyDataValue item = new EnergyDataValue();
                        item.FromDataFileString(line);
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the data file and the header file.
        /// </summary>
        public void DisposeData()
        {
            // The data file is removed before the header file, so an exception on the first delete
            // leaves both files in place.
            this.RemoveFile(_dataFile);
            this.RemoveFile(_headerFile);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format("FileDataLoggerReader::IdSite={0}::IdServer={1}::DataPublication={2}::DataAggregation={3}::HeaderFile={4}::DataFile={5}", this.IdSite, this.IdServer, this.DataPublication, this.DataAggregation, this._headerFile, this._dataFile);
        }

        #region Private Methods
        private void RemoveFile(string file)
        {
            // File.Exists returns false for a missing file or for a null or empty path, so those
            // cases are skipped without an error.
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }
        #endregion
    }
}
