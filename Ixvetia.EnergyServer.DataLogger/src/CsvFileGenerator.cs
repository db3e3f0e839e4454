/*
 * Writes logged energy data from an IDataLoggerReader into CSV files under one directory and
 * returns the paths it wrote. Generate takes a single UTC timestamp for the run. It then either
 * writes every variable and value into one file, or groups variables by DeviceId and opens one
 * file per device with its header. In the per-device case, values are streamed and routed to their
 * device's file by matching Index, and files that received no value are closed and deleted. Each
 * file holds a site header line, a variable table, a blank line and a value table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Extension;

namespace Ixvetia.EnergyServer.DataLogger
{
    class CsvFileGenerator : IFileGenerator
    {

        private static ILog _logger = LogManager.GetLogger(typeof(CsvFileGenerator));
        private static string Version = "1.0";
        /// <summary>
        /// Written into the Path column whenever an item's Path is null or empty.
        /// </summary>
        private static string DefaultPath = " / ";
        private static string DefaultValue = string.Empty;
        /// <summary>
        /// Computed once when the type is first used and written into every header's TimeZone
        /// column.
        /// </summary>
        private static string _timeZone = TimeZoneInfo.Local.ToIana();
        private string _directory;

        public CsvFileGenerator(string directory)
        {
            _directory = directory;
        }

        /// <summary>
        /// Generate the files
        /// </summary>
        /// <param name="reader"></param>
        /// <returns>The files generated</returns>
        public IList<string> Generate(IDataLoggerReader reader)
        {
            List<string> files = new List<string>();

            //Create the same timestamp for all the files
            var timeStamp = RetrieveFileTimeStamp();

            _logger.DebugFormat("Generate::DataLoggerReader=[{0}]", reader);
            // Any aggregation other than OneFile falls through to one file per device.
            if (reader.DataAggregation == DataAggregationType.OneFile)
            {
                //Create a file unique for all the Equipements
                files = GenerateOneFileForAllEquipments(reader, timeStamp);
            }
            else
            {
                //Create a file unique per Equipment
                files = GenerateOneFilePerEquipment(reader, timeStamp);
            }

            // Reached only when the chosen branch returns without throwing.
            reader.DisposeData();

            return files;
        }


        /// <summary>
        /// Expression formula to extract the name part of the file generated
        /// 
        /// Exple :
        ///         Ixvetia_1_Data_back-0001-01-01_00-00-00.csv part name = Ixvetia_1_Data_back
        ///     
        /// </summary>
        public Func<string, string> GroupBy
        {
            get
            {
                // Drops as many trailing characters as a timestamp string has (19), so the name
                // passed in must end with the timestamp for only the prefix to remain; a name
                // shorter than 19 characters makes Remove throw.
                return (fileName) => fileName.Remove(fileName.Length - RetrieveFileTimeStamp().Length);
            }
        }

        private static string RetrieveFileTimeStamp()
        {
            DateTime d = DateTime.Now.ToUniversalTime();
            // Zero-padded yyyy-MM-dd_HH-mm-ss in UTC, using only characters valid in file names;
            // it is 19 characters for any four-digit year.
            string timeStamp = String.Format("{0:0000}-{1:00}-{2:00}_{3:00}-{4:00}-{5:00}", d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second);

            return timeStamp;
        }

        private List<string> GenerateOneFilePerEquipment(IDataLoggerReader reader, string timeStamp)
        {

            // Keyed by DeviceId, each entry holds the open writer and its path, so writers stay
            // open from the header pass through the data pass.
            Dictionary<string, System.Tuple<StreamWriter, string>> devicePerStream = new Dictionary<string, System.Tuple<StreamWriter, string>>();
            var items = CreateTheFilesWithTheHeader(reader, timeStamp, devicePerStream);
            var files = AddDataToFiles(reader, devicePerStream, items);

            //Flush and close all files
            devicePerStream.Values.ForEach(value => value.Item1.Close());

            //Remove empty file
            devicePerStream.Values.Select(value => value.Item2).Except(files).ForEach(file => File.Delete(file));

            return files;
        }

        private List<string> GenerateOneFileForAllEquipments(IDataLoggerReader reader, string timeStamp)
        {
            List<string> files = new List<string>();

            // Name is site_server_publication_timestamp.csv, joined to the directory with a
            // literal backslash.
            var fileName = String.Format("{0}\\{1}_{2}_{3}_{4}.csv",
                                             _directory,
                                             reader.IdSite,
                                             reader.IdServer,
                                             reader.DataPublication,
                                             timeStamp);


            GenerateFile(fileName, reader);
            _logger.DebugFormat("Generate::File generated={0}", fileName);
            files.Add(fileName);

            return files;
        }

        private void GenerateFile(string fileName, IDataLoggerReader reader)
        {
            //Take the filename
            EnergyServerLogger.Instance.Info(LogSubjects.GeneratorCsv, String.Format("Generation of the file '{0}'", Path.GetFileName(fileName)), _logger);
            using (StreamWriter writer = File.CreateText(fileName))
            {
                // Passing false keeps each item's own Index as the Index Key, which matches the
                // value.Index written by CreateValue; the returned pairs are not needed here.
                CreateHeader(writer, reader, reader.ReadEnergyData(), false);
                CreateValue(writer, reader.ReadEnergyDataValue());
            }
        }

        private void CreateValue(StreamWriter writer, IEnumerable<EnergyDataValue> values)
        {
            CreateValueHeader(writer);

            foreach (var value in values)
            {
                // In single-file mode the value's own Index is written, linking it to the variable
                // row with the same Index Key.
                WriteData(writer, value, value.Index);
            }
        }

        private static void WriteData(StreamWriter writer, EnergyDataValue value, int index)
        {
            //Call the streamWriter only 1 time for this method        
            string timestamp = String.Format("{0:0000}-{1:00}-{2:00}T{3:00}:{4:00}:{5:00}",
                                    value.TimeStamp.Year,
                                    value.TimeStamp.Month,
                                    value.TimeStamp.Day,
                                    value.TimeStamp.Hour,
                                    value.TimeStamp.Minute,
                                    value.TimeStamp.Second);

            var line = String.Format(CultureInfo.InvariantCulture,
                            "{0},{1},{2},{3}",
                            index,
                            timestamp,
                            value.Value,
                            value.Quality);

            writer.WriteLine(line);
        }

        private static void CreateValueHeader(StreamWriter writer)
        {
            // The blank line separates the variable table from the value table.
            writer.WriteLine();
            writer.WriteLine("\"Index Key\",\"Date\",\"Value\",\"Quality\"");
        }

        /// <summary>
        /// Writes the site header, a blank line and one variable row per item, and returns each
        /// item paired with its 0-based position in this call's sequence.
        /// </summary>
        private List<System.Tuple<EnergyData, int>> CreateHeader(StreamWriter writer, IDataLoggerReader dataLoggerReader, IEnumerable<EnergyData> items, bool oneFilePerEquipment)
        {
            var index2Items = new List<System.Tuple<EnergyData, int>>();

            writer.WriteLine("\"Data Type\",\"TimeZone\",\"Datation\",\"Transfert Cycle (sec)\",\"Polling Time\",\"Version\",\"Site Id\",\"Gateway Id\"");
            // TransfertCycle is written as total seconds, so a 15-minute cycle is written as 900.
            writer.WriteLine("\"{0}\",\"{1}\",\"UTC\",\"{2}\",\"N/A\",\"{3}\",\"{4}\",\"{5}\"",
                              dataLoggerReader.DataPublication,
                              _timeZone,
                              dataLoggerReader.TransfertCycle.TotalSeconds, Version, dataLoggerReader.IdSite, dataLoggerReader.IdServer);

            writer.WriteLine();

            writer.WriteLine("\"Index Key\",\"Key\",\"Type\",\"Name\",\"Fluid\",\"Use\",\"Coef\",\"Unit\",\"Path\",\"Device Id\",\"Index\",\"Data Id\",\"Device Name\"");

            if (items != null)
            {
                // The counter restarts at 0 on each call, so in a per-device file the variables
                // with Index 7 and 12 become Index Key 0 and 1.
                int index = 0;
                foreach (var item in items)
                {
                    /*
                     * The index saved in the Tuple is the ORIGNAL trendIndex of the EnergyData when One File For Equipment is checked
                     * This NEW_INDEX will be used when we are creating/updating the file. Therefore the Index Key constant for an equipment in all the files.  
                     */
                    index2Items.Add(new System.Tuple<EnergyData, int>(item, index));

                    // Coef is fixed at 1, and an empty Fluid, Use or Unit is written as an empty
                    // quoted string.
                    var line = String.Format(CultureInfo.InvariantCulture,
                                                "{0},\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",{6},\"{7}\",\"{8}\",\"{9}\",\"{10}\",\"{11}\",\"{12}\"",
                                                oneFilePerEquipment ? index : item.Index,
                                                item.Key,
                                                item.Type,
                                                item.Name,
                                                (item.Fluid.IsNullOrEmpty() ? DefaultValue : item.Fluid),
                                                (item.Use.IsNullOrEmpty() ? DefaultValue : item.Use),
                                                1,  // Coef is always equal to 1
                                                (item.Unit.IsNullOrEmpty()) ? DefaultValue : item.Unit,
                                                (item.Path.IsNullOrEmpty()) ? DefaultPath : item.Path,
                                                item.DeviceKey,
                                                item.MeasurePointIndex,
                                                item.DataId,
                                                item.Device);


                    writer.WriteLine(line);
                    ++index;
                }
            }

            return index2Items;
        }

        private List<System.Tuple<EnergyData, int>> CreateTheFilesWithTheHeader(IDataLoggerReader reader, string timeStamp, Dictionary<string, System.Tuple<StreamWriter, string>> devicePerStream)
        {
            var items = new List<System.Tuple<EnergyData, int>>();
            // The group file and the single-file path each read the variable sequence once.
            var data = reader.ReadEnergyData();
            if (data != null)
            {
                //For datalogger|Datahub|compute. There is 1 Energydata for 1 equipment 
                //For Fleet (NOT YET), there is more than 1 Energydata by device (more than trendLog, more than CMTrace,...)
                foreach (var group in data.GroupBy(item => item.DeviceId))
                {
                    // A group from GroupBy always has at least one element, so firstItem is set.
                    var firstItem = group.FirstOrDefault();
                    // A failure for one device is logged and only that device is skipped; the
                    // others still get files.
                    try
                    {
                        // Falls back to DeviceId when the device has no name; the name is then
                        // cleaned for use in a file name.
                        var deviceName = firstItem.Device.IsNullOrEmpty() ? firstItem.DeviceId : firstItem.Device;
                        //Add timestamp the filename
                        var fileName = string.Format("{0}\\{1}_{2}_{3}_{4}_{5}.csv", _directory, reader.IdSite, reader.IdServer, CleanFileName(deviceName), reader.DataPublication, timeStamp);
                        var writer = File.CreateText(fileName);

                        var values = CreateHeader(writer, reader, group, true);
                        items.AddRange(values);

                        //Write the Value header
                        CreateValueHeader(writer);

                        // DeviceId is the key that AddDataToFiles uses to find the writer.
                        devicePerStream.Add(@group.Key, new System.Tuple<StreamWriter, string>(writer, fileName));
                    }
                    catch (Exception e)
                    {
                        _logger.Error(string.Format("Unable to create the csv file for the device::Device={0}::DeviceId={1}", firstItem.Device, firstItem.DeviceId), e);

                    }
                }

            }

            return items;
        }

        /// <summary>
        /// Enumerates the values once and sends each one to the file of the first variable whose
        /// original Index equals the value's Index. Values with no matching variable are skipped.
        /// The returned list holds file paths in the order each file received its first value.
        /// </summary>
        private static List<string> AddDataToFiles(IDataLoggerReader reader, Dictionary<string, System.Tuple<StreamWriter, string>> devicePerStream, List<System.Tuple<EnergyData, int>> items)
        {
            var files = new List<string>();

            //Take the values and write them to the correct files
            using (var enumerator = reader.ReadEnergyDataValue().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var data = enumerator.Current;
                    //There is one item per device (not supported as Yet)
                    var firstItem = items.FirstOrDefault(item => item.Item1.Index == data.Index);
                    if (firstItem == null)
                    {
                        continue;
                    }

                    var  deviceId = firstItem.Item1.DeviceId;
                    // Writes the per-file position (Item2) rather than the original Index, so it
                    // matches the Index Key in that file's header.
                    WriteData(devicePerStream[deviceId].Item1, data, firstItem.Item2);
                    // Each file is added and logged only once, when it receives its first value.
                    if (!files.Contains(devicePerStream[deviceId].Item2))
                    {
                        files.Add(devicePerStream[deviceId].Item2);
                        //Take the filename
                        EnergyServerLogger.Instance.Info(LogSubjects.GeneratorCsv, String.Format("Generation of the file '{0}'", Path.GetFileName(devicePerStream[deviceId].Item2)), _logger);
                    }
                }
            }
            return files;

        }

        private static string CleanFileName(string fileName)
        {
            // Each character invalid in a file name is replaced by a space, so "Pump/1" becomes
            // "Pump 1".
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), " "));
        }

    }
}
