namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a Modbus device service.
    /// </summary>
    [DataContract]
    public class DeviceServiceModbus : DeviceService
    {
        #region Fields
        /// <summary>
        /// The extension list always has exactly this many slots; the copy loop reads indices 0 to
        /// 2 from the source.
        /// </summary>
        private const int MaxDataExtension = 3;

        private const string DefaultModbusServiceOptions = "";

        private ModbusDataType typeOfData;

        private List<ModbusDataTypeExtension> dataExtensions;

        private uint address;

        private Access accessToData;

        private string options;
        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DeviceServiceModbus()
        {
            // The three slots must exist before any indexer write, or assigning DataExtensions[i]
            // would throw ArgumentOutOfRangeException.
            InitializeDataExtensions();

            Options = DefaultModbusServiceOptions;
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="deviceServiceModbus">The device modbus service to be copied.</param>
        public DeviceServiceModbus(DeviceServiceModbus deviceServiceModbus)
            : base(deviceServiceModbus)
        {
            AccessToData = deviceServiceModbus.AccessToData;
            Address = deviceServiceModbus.Address;

            // A fresh list is built so the copy never shares the extension list with the source.
            InitializeDataExtensions();

            // The loop assumes the source list has at least three entries; a shorter list, for
            // example one set through the public setter or from serialized data, throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < MaxDataExtension; i++)
            {
                DataExtensions[i] = deviceServiceModbus.DataExtensions[i];
            }

            TypeOfData = deviceServiceModbus.TypeOfData;
            Options = deviceServiceModbus.Options;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        [DataMember]
        public ModbusDataType TypeOfData
        {
            get { return typeOfData; }
            set { typeOfData = value; }
        }

        /// <summary>
        /// Gets or sets a list of the data extensions.
        /// </summary>
        [DataMember]
        public List<ModbusDataTypeExtension> DataExtensions
        {
            // The public setter accepts a list of any length, which the copy constructor then
            // relies on having three slots.
            get { return dataExtensions; }
            set { dataExtensions = value; }
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        [DataMember]
        public uint Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// Gets or sets the access to data.
        /// </summary>
        [DataMember]
        public Access AccessToData
        {
            get { return accessToData; }
            set { accessToData = value; }
        }

        /// <summary>
        /// Gets or sets additional settings.
        /// </summary>
        [DataMember]
        public string Options
        {
            get { return options; }
            set { options = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DeviceServiceModbus(this);
        }

        /// <summary>
        /// Initialize the data extensions in 'Undefined' type.
        /// </summary>
        private void InitializeDataExtensions()
        {
            // The list holds three Undefined entries, matching MaxDataExtension.
            DataExtensions = new List<ModbusDataTypeExtension>() { ModbusDataTypeExtension.Undefined, ModbusDataTypeExtension.Undefined, ModbusDataTypeExtension.Undefined };
        }
        #endregion
    }
}
