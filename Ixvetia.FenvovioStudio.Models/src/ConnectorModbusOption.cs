namespace Ixvetia.FenvovioStudio.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Parameters which are applied to the modbus protocol
    /// </summary>
    [DataContract]
    [KnownType(typeof(ConnectorModbusOption))]
    public abstract class ConnectorOption
    {
        /// <summary>
        /// Each option type returns a new instance of its own type.
        /// </summary>
        public abstract object Copy();
    }

    /// <summary>
    ///     The class which contains the modbus parameters
    /// </summary>
    [DataContract]
    public class ConnectorModbusOption : ConnectorOption
    {
        /// <summary>
        ///     The default delay between two requests
        /// </summary>
        private const uint defaultDelay = 1000;

        /// <summary>
        ///     The default option to use to communicate in Modbus Serial
        /// </summary>
        private const ConnectorModbusOptionSerial defaultSerialOption = ConnectorModbusOptionSerial.RS232;

        /// <summary>
        ///     The option serial RS232 or RS485
        /// </summary>
        private ConnectorModbusOptionSerial option;

        /// <summary>
        ///     The time gap to respect between two requests
        /// </summary>
        private uint communicationDelay;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorModbusOption" /> class.
        /// </summary>
        public ConnectorModbusOption()
        {
            // A new option defaults to RS232 with a delay of 1000 ms between requests.
            this.Option = defaultSerialOption;
            this.CommunicationDelay = defaultDelay;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConnectorModbusOption" /> class.
        /// </summary>
        /// <param name="connectorModbusOption">
        ///     The model Modbus parameters
        /// </param>
        public ConnectorModbusOption(ConnectorModbusOption connectorModbusOption)
        {
            this.Option = connectorModbusOption.Option;
            this.CommunicationDelay = connectorModbusOption.CommunicationDelay;
        }

        /// <summary>
        ///     Gets or sets the property modbus option
        /// </summary>
        [DataMember]
        public ConnectorModbusOptionSerial Option
        {
            get
            {
                return this.option;
            }

            set
            {
                this.option = value;
            }
        }

        /// <summary>
        ///     Gets or sets the delay between two requests in milliseconds
        /// </summary>
        [DataMember]
        public uint CommunicationDelay
        {
            get
            {
                return this.communicationDelay;
            }

            set
            {
                this.communicationDelay = value;
            }
        }

        /// <summary>
        ///     The copy of the instance
        /// </summary>
        /// <returns>
        ///     The copy of the instance
        /// </returns>
        public override object Copy()
        {
            // Both members are value types, so this copy shares no state with the source.
            return new ConnectorModbusOption(this);
        }
    }
}
