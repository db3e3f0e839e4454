namespace Ixvetia.FenvovioStudio.Models
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Describes a Fenvovio Modbus device.
    /// </summary>
    [DataContract]
    public class DeviceModbus : Device
    {
        /// <summary>
        /// The default value of the modbus polling period (10 seconds).
        /// </summary>
        private const uint DefaultPollingPeriod = 10000;

        /// <summary>
        /// The default value of the modbus address (1).
        /// </summary>
        private const uint DefaultModbusAddress = 1;

        /// <summary>
        /// The initial value of the modbus options string.
        /// </summary>
        private const string DefaultModbusOption = "";

        #region Fields

        #region Members based on the description defined in the guidelines

        private List<DeviceServiceModbus> ioServices;
        private uint modbusAddress;
        private string options;
        private uint pollingPeriod;

        #endregion

        #endregion

        #region constructors

        /// <summary>
        /// Setup the model.
        /// </summary>
        public DeviceModbus()
        {
            // These defaults are skipped when the object is deserialized, because
            // DataContractSerializer does not call constructors.
            ModbusAddress = DefaultModbusAddress;
            PollingPeriod = DefaultPollingPeriod;
            Options = DefaultModbusOption;
            IoServices = new List<DeviceServiceModbus>();
        }

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <param name="deviceModbus">The device modbus to copy.</param>
        public DeviceModbus(DeviceModbus deviceModbus)
            : base(deviceModbus)
        {
            ModbusAddress = deviceModbus.ModbusAddress;
            Options = deviceModbus.Options;
            PollingPeriod = deviceModbus.PollingPeriod;
            // The list is new, but the DeviceServiceModbus entries are shared with the source
            // device.
            IoServices = new List<DeviceServiceModbus>(deviceModbus.IoServices);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the list of IO services.
        /// </summary>
        [DataMember]
        public List<DeviceServiceModbus> IoServices
        {
            get { return ioServices; }
            // The setter is public, unlike the internal setter on DeviceMBus.IoServices, so any
            // caller may replace the whole list.
            set { ioServices = value; }
        }

        /// <summary>
        /// Gets or sets the modbus address.
        /// </summary>
        [DataMember]
        public uint ModbusAddress
        {
            get { return modbusAddress; }
            set { modbusAddress = value; }
        }

        /// <summary>
        /// Gets or sets the modbus options.
        /// </summary>
        [DataMember]
        public string Options
        {
            get { return options; }
            set { options = value; }
        }

        /// <summary>
        /// Gets or sets the polling period for each service of the device.
        /// </summary>
        [DataMember]
        public uint PollingPeriod
        {
            get { return pollingPeriod; }
            set { pollingPeriod = value; }
        }

        #endregion

        #region functions

        /// <summary>
        /// Copy the model.
        /// </summary>
        /// <returns>The copy of the model.</returns>
        public override object Copy()
        {
            return new DeviceModbus(this);
        }

        /// <summary>
        /// Accept the visitor invitation.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        /// <param name="param">The parameter sent by the visitor.</param>
        /// <returns>The result of the visitor acceptation.</returns>
        public override object Accept(IDeviceVisitor visitor, object param = null)
        {
            // Routes to the Modbus overload of the visitor, so visitors never need a type test.
            return visitor.VisitModbusDevice(this, param);
        }

        #endregion
    }
}
