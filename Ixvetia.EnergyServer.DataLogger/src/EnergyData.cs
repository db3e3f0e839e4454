/*
 * Defines the records the CSV generator writes: EnergyData describes one logged variable and its
 * device, and EnergyDataValue is one sample linked to a variable by Index. The EnergyData
 * constructor copies names, ids and unit data from a Variable, its value provider and its Device.
 * Index and Path are not set there, so they keep their defaults (0 and null) until assigned.
 */
using System;
using System.Collections.Generic;
using Ixvetia.EnergyServer.Model;

namespace Ixvetia.EnergyServer.DataLogger
{
    class EnergyData
    {
        public EnergyData(string key, Variable variable, Device device)
        {
            Key = key;
            ExternalId = variable.Id;
            Name = variable.Name;
            Type = variable.Type;
            DataId = variable.ValueProvider.IdService.ToString();
            Unit = variable.Unit;
            UnitMultiplier = variable.ValueProvider.UnitMultiplier;
            Use = variable.Use;
            Fluid = variable.Fluid;
            Device = device.Name;
            DeviceId = device.Id;
            DeviceKey = device.Key;
            MeasurePointIndex = variable.ValueProvider.MeasuringPointIndex().ToString();
        }

        public EnergyData()
        {
        }

        /// <summary>
        /// The generator matches EnergyDataValue.Index against this value to find the variable, and
        /// therefore the file, for each sample.
        /// </summary>
        public int Index { get; set; }
        public string Key { get; set; }
        public string Type { get; set; }
        public string DataId { get; set; }
        public string Name { get; set; }
        public string ExternalId { get; set; }
        public string Device { get; set; }
        public string DeviceId { get; set; }
        public string DeviceKey { get; set; }
        public string MeasurePointIndex { get; set; }
        public double UnitMultiplier { get; set; }
        public string Unit { get; set; }
        public string Use { get; set; }
        public string Fluid { get; set; }
        public string Path { get; set; }
    }

    public class EnergyDataLoggerHeader
    {
        List<EnergyData> Items { get; set; }
    }

    public class EnergyDataValue
    {
        public EnergyDataValue()
        {
        }

        public EnergyDataValue(int index, DateTime timeStamp, string value, byte quality)
        {
            Index = index;
            TimeStamp = timeStamp;
            Value = value;
            Quality = quality;
        }

        public int Index { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Written to the CSV as a plain number.
        /// </summary>
        public byte Quality { get; set; }
    }
}
