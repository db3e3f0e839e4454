/*
 * Holds the list of energy data that a data file refers to, each entry with a position index, and
 * saves the list as JSON to <path>\<publication>.header. To rebuild it, callers run Initialize,
 * then Close, Open, Add for each item, Flush and Close; Update extends a saved list in the same
 * way while keeping the earlier indexes. FindIndex maps a variable id to its index for the data
 * values, and HasChanged compares a new list against the current one. A private lock guards the
 * items and the stream inside each method, but not across a whole sequence such as Update, and not
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Extension;
using log4net;

namespace Ixvetia.EnergyServer.DataLogger
{
    class HeaderFileRepository: IDisposable
    {
        #region private field

        static ILog _logger = LogManager.GetLogger(typeof(HeaderFileRepository));

        private string _siteId;
        private string _serverId;
        /// <summary>
        /// Next index to assign: reset to 0 by Initialize and only increased by Add, so indexes
        /// stay unique within one header.
        /// </summary>
        private int _index;

        /// <summary>
        /// Set by Open; Close leaves the reference in place, and only Dispose clears it.
        /// </summary>
        private FileStream _fileStream;

        private DataPublicationType _dataPublicationType;

        private List<EnergyData> _items = new List<EnergyData>();
        private object _lock = new object();

        #endregion

        public HeaderFileRepository(string _path, DataPublicationType dataPublicationType)
        {
            _dataPublicationType = dataPublicationType;
            // The enum name becomes the file name: path P with LoadCurve gives P\LoadCurve.header.
            FileName = String.Format("{0}\\{1}.header", _path, dataPublicationType);
        }

        #region accessors

        public string FileName { get; set; }

        public IReadOnlyList<EnergyData> Items
        {
            get { return _items; }
        }

        #endregion

        #region method

        public void Initialize(string siteId, string serverId)
        {
            _logger.DebugFormat("Initialize::SiteId={0}::ServerId={1}", siteId, serverId);
            lock (_lock)
            {
                _siteId = siteId;
                _serverId = serverId;
                _index = 0;
                _items.Clear();               
            }
        }

        internal void Add(EnergyData energyData)
        {
            lock (_lock)
            {
                // Null items are ignored and take no index.
                if (energyData != null)
                {
                    energyData.Index = _index++;
                    _items.Add(energyData);
                }
            }
        }

        internal void Open()
        {
            _logger.DebugFormat("Open::File={0}" , FileName);
            lock (_lock)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each save rewrites the
                    // complete list. A failure is logged, and the earlier stream value is kept.
                    _fileStream = File.Open(FileName, FileMode.Create);
                }
                catch (Exception exception)
                {
                    _logger.ErrorFormat("Unable to open the file '{0}' in mode '{1}'. {2} " , FileName , FileMode.Create , exception.Message);
                    _logger.Debug(string.Empty , exception);
                }
            }
        }

        internal void Flush()
        {
            _logger.DebugFormat("Flush::File={0}" , FileName);
            lock (_lock)
            {
                if (_fileStream != null)
                {
                    try
                    {
                        var serializer = new Serializer();
                        // The whole item list is written each time, including items added by
                        // earlier saves.
                        serializer.SerializeWithJsonSerializer(_items, _fileStream);
                    }
                    catch (Exception exception)
                    {
                        _logger.ErrorFormat("Unable to flush the file '{0}'. {1} ", FileName, exception.Message);
                        _logger.Debug(string.Empty, exception);
                    }

                }
                else
                {
                    _logger.DebugFormat("Unable to flush the file '{0}', the file stream is null", FileName);
                }
            }
            _logger.DebugFormat("Flush::End::File={0}" , FileName);
        }

        internal void Close()
        {
            _logger.DebugFormat("Close::File={0}" , FileName);
            lock (_lock)
            {
                if (_fileStream != null)
                {
                    try
                    {
                        _fileStream.Close();
                    }
                    catch (Exception exception)
                    {
                        _logger.ErrorFormat("Unable to close the file '{0}'. {1} ", FileName, exception.Message);
                        _logger.Debug(string.Empty, exception);
                    }
                }
                else
                {
                    _logger.DebugFormat("Unable to close the file '{0}', the file stream is null", FileName);
                }
            }
            _logger.DebugFormat("Close::End::File={0}" , FileName);
        }

        internal int? FindIndex(string externalId)
        {
            int? result = null;
            lock (_lock)
            {
                // Returns the index of the first item with a matching ExternalId, or null when
                // none matches; callers drop samples with a null index.
                var item = _items.FirstOrDefault(item1 => item1.ExternalId == externalId);
                if (item != null)
                {
                    result = item.Index;
                }
            }
            return result;
        }

        #endregion

        public void Dispose()
        {
            _logger.Debug("Dispose");
            if (_fileStream != null)
            {
                _fileStream.Dispose();
                _fileStream = null;
            }

        }

        #region internal method

        /// <summary>
        /// Items are paired by Key. Any pair whose configuration differs gives Backup; otherwise a
        /// new item absent from _items under the ids comparer gives Update, and anything else gives
        /// None. An item present only in _items affects neither test, so removals alone give None.
        /// </summary>
        internal ChangeStates HasChanged(IList<EnergyData> energyDataList)
        {
            ChangeStates result = ChangeStates.None;
            IEqualityComparer<EnergyData> comparer = new EnergyDataConfigurationComparer();
            
            //if there is a difference between the collections
            var joinListAll =
                (from curEnergyData in _items
                 join newEnergyData in energyDataList on curEnergyData.Key equals newEnergyData.Key
                 select new
                 {
                     CurrentItem = curEnergyData,
                     NewItem = newEnergyData
                 }).ToList();

            //Any update for the backup file if all key are the same .because create a resist file for nothing
            if (joinListAll.Any(item => !comparer.Equals(item.CurrentItem, item.NewItem)))
            {
                result = ChangeStates.Backup;           
            }
            else
            {
                comparer = new EnergyDataIdsComparer();
                if (energyDataList.Except(_items, comparer).Any())
                {
                    result = ChangeStates.Update;
                    EnergyServerLogger.Instance.Info(LogSubjects.ConfigChange,
                        string.Format(CultureInfo.InvariantCulture, "Changes detected in the data logger configuration for '{0}' data. The list of the data collected is updated.", this._dataPublicationType), _logger);
                }
                else
                {
                    EnergyServerLogger.Instance.Info(LogSubjects.ConfigChange,
                        string.Format(CultureInfo.InvariantCulture, "No changes detected in the data logger configuration for '{0}' data.", this._dataPublicationType), _logger);
                }
            }
            return result;
        }

    internal bool Exist()
        {
            // Tests whether the file exists on disk, not the in-memory list.
            return System.IO.File.Exists(FileName);
        }

        /// <summary>
        /// ad new energydate in list and save
        /// </summary>
        /// <param name="energyDataList"></param>
        internal void Update(List<EnergyData> energyDataList)
        {
            //get new list
            var comparer = new EnergyDataIdsComparer();
            // An entry whose Key already exists keeps its index and only takes the new ExternalId,
            // so data already written with that index still points to it; every other entry is
            // appended with the next index.
            var differenceList = energyDataList.Difference(_items, comparer);

            //open file
            Open();

            foreach (var energyData in differenceList)
            {
                var existItem = _items.FirstOrDefault(Item => Item.Key == energyData.Key);
                if (existItem != null)
                {
                    //update for index update
                    existItem.ExternalId = energyData.ExternalId;
                }
                else
                {
                    //add new energydata
                    Add(energyData);
                }
            }

            // Open, Flush and Close rewrite the whole file; each of them, like Add, takes the lock
            // on its own.
            Flush();
            Close();
        }
        #endregion
    }
}
