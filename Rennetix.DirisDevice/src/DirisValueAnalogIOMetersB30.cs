/*
 * Decides whether a Modbus device exposes analog channels by reading an availability block: the
 * first register holds how many channels can exist and the second holds a bitmask of the channels
 * present. Both CheckTheAvailablityOfThisService and ReadAvailability first call
 * AssignAvaliblityStartAddressLength, which must leave AvailablityAddress and AvailablityLength
 * describing that block, and then read it through the Modbus protocol. The constructor only stores
 * two addresses taken from XML attributes. The unit and output-type helpers turn raw register
 * codes into enum values.
 */
using log4net;
using Rennetix.ProtocolModBus;
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Quality;

namespace Rennetix.DirisDevice
{   /// <summary>
    /// Analog inputs and outputs values
    /// </summary>
    public class DirisValueAnalogIOMetersB30 : DeviceValue
    {
        /// <summary>
        /// Attribute names read by the constructor; each value must parse as an unsigned 16-bit
        /// number.
        /// </summary>
        public const string XML_ATTR_ANALOG_IN_AVAIL_ADDR = "AnalogInputAvailabilityAddress";
        public const string XML_ATTR_ANALOG_OUT_AVAIL_ADDR = "AnalogOutputAvailabilityAddress";

        /// <summary>
        /// Start register and register count of the availability block; both stay 0 unless
        /// AssignAvaliblityStartAddressLength sets them before a read.
        /// </summary>
        public ushort AvailablityAddress = 0;
        public ushort AvailablityLength = 0;

        /// <summary>
        /// Canals 0 to 15
        /// </summary>
        protected ushort[] AVAIL_BIT_VALUES = { 0x0001, 0x0002, 0x0004, 0x0008, 0x0010, 0x0020, 0x0040, 0x0080,
                                                0x0100, 0x0200, 0x0400, 0x0800, 0x1000, 0x2000, 0x4000, 0x8000 };

        /// <summary>
        /// UInt16.TryParse writes 0 into these when the attribute text is not a valid value, and
        /// they also stay 0 when the attribute or the whole node is missing.
        /// </summary>
        protected ushort m_AnalogInputAvailabilityAddress;
        protected ushort m_analogOutputAvailabilityAddress;

        /// <Summary>
        /// Constructor of <see cref="DirisValueAnalogIOMetersB30"/>
        /// </Summary>
        public DirisValueAnalogIOMetersB30(XElement xml_node_param)
        {
            // protocol value
            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                var analogInputAvailablity = xml_node_param.Attribute(XML_ATTR_ANALOG_IN_AVAIL_ADDR);

                if (analogInputAvailablity != null)
                {
                    if (!UInt16.TryParse(analogInputAvailablity.Value, out m_AnalogInputAvailabilityAddress))
                    {
                        // Error parsing attribute
                    }
                }

                var analogOutputAvailability = xml_node_param.Attribute(XML_ATTR_ANALOG_OUT_AVAIL_ADDR);

                if (analogOutputAvailability != null)
                {
                    if (!UInt16.TryParse(analogOutputAvailability.Value, out m_analogOutputAvailabilityAddress))
                    {
                        // Error parsing attribute
                    }
                }
            }
            else
            {
                //mandatory
            }
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        /// <summary>
        /// Get Analogic unit : the metering UnitZero,Unit[I1],Unit[I2],Unit[I3],Unit[I4],Unit[1_2_3]
        /// </summary>
        /// <param name="analogicUnitId"></param>
        /// <returns></returns>
        protected AnalogicalIOUnit GetAnalogicUnit(ushort analogicUnitId)
        {
            // Codes 0 to 12 each pick one unit, for example 9 gives PerCent; 13 and any higher
            // code end as Unit_undetermined.
            AnalogicalIOUnit analogicalIOUnit = AnalogicalIOUnit.Unit_undetermined;      // default value
            switch (analogicUnitId)
            {
                case 0:
                    analogicalIOUnit = AnalogicalIOUnit.No_unit;        // without unit
                    break;
                case 1:
                    analogicalIOUnit = AnalogicalIOUnit.mA;
                    break;
                case 2:
                    analogicalIOUnit = AnalogicalIOUnit.A;      // A
                    break;
                case 3:
                    analogicalIOUnit = AnalogicalIOUnit.V;      // V
                    break;
                case 4:
                    analogicalIOUnit = AnalogicalIOUnit.W;      // W
                    break;
                case 5:
                    analogicalIOUnit = AnalogicalIOUnit.Var;    // Var
                    break;
                case 6:
                    analogicalIOUnit = AnalogicalIOUnit.VA;     // VA
                    break;
                case 7:
                    analogicalIOUnit = AnalogicalIOUnit.shz;    // 'Hz'
                    break;
                case 8:
                    analogicalIOUnit = AnalogicalIOUnit.pf;     // without unit
                    break;
                case 9:
                    analogicalIOUnit = AnalogicalIOUnit.PerCent;    //'%'
                    break;
                case 10:
                    analogicalIOUnit = AnalogicalIOUnit.C;      //'°C'
                    break;
                case 11:
                    analogicalIOUnit = AnalogicalIOUnit.Ws;     // Ws
                    break;
                case 12:
                    analogicalIOUnit = AnalogicalIOUnit.Wh;     // Wh
                    break;
                case 13:
                    analogicalIOUnit = AnalogicalIOUnit.Unit_undetermined;
                    break;
            };

            return analogicalIOUnit;
        }

        /// <summary>
        /// Get Analogic type : 4-20mA AnlogType, 0-20mA AnlogType
        /// </summary>
        /// <param name="analogictypeId"></param>
        /// <returns></returns>
        protected AnalogicalOutputType GetAnalogicType(ushort analogictypeId)
        {
            // Only codes 0 and 1 are known; any other code, for example 2, returns
            // AnalogicalOutputTypeInconsistant.
            AnalogicalOutputType analogicalType = AnalogicalOutputType.AnalogicalOutputTypeInconsistant;
            switch (analogictypeId)
            {
                case 0:
                    analogicalType = AnalogicalOutputType.Variable; // 4-20 analog output
                    break;
                case 1:
                    analogicalType = AnalogicalOutputType.Pulse;    // 0-20 analog output
                    break;
            };

            return analogicalType;
        }

        /// <summary>
        /// Assign the start address and the length of availablities 
        /// </summary>
        public virtual void AssignAvaliblityStartAddressLength()
        {
        }

        /// <summary>
        /// Check the availablity of the service
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override Boolean CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] data = null;
            int availableAnalogs = 0;
            int nbrAvailAnalog = 0;

            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;

            // Must run before the read so that the address and length fields describe this
            // device's block; the base body is empty, so without an override both are 0.
            AssignAvaliblityStartAddressLength();
            data = proto.ReadOperation(AvailablityAddress, AvailablityLength);

            // This initial value is always replaced by the bit test below. For example, count 3
            // with mask 0x0004 tests 0x0001, 0x0002 and 0x0004, finds the third set and returns
            // true, while mask 0x0008 with the same count returns false because bit 3 lies past
            // the first three.
            Boolean isAvailable = true;

            // The block is used only if the reply is at least as long as requested and has two
            // registers; otherwise both counts stay 0, Take yields nothing and the result is
            // false.
            if (data != null && data.Length >= AvailablityLength && data.Length > 1)
            {
                nbrAvailAnalog = data[0];
                availableAnalogs = data[1];
            }

            // 1. Loop throw available analogs and check the bit corresponding to the analog with number
            // 2. If there any bit corresponding to available analog was found in availableAnalogs then device isAvailable
            // Anyway, it is necessary to check analog availability bit in availableAnalogs
            isAvailable = AVAIL_BIT_VALUES
                            .Take(nbrAvailAnalog)
                            .Any(val => (availableAnalogs & val) == val);

            return isAvailable;
        }

        /// <summary>
        /// Result of ReadAvailability; a short or failed read leaves MaxAnalogCount,
        /// AvailableAnalogs and IsAvailable at 0, 0 and false.
        /// </summary>
        protected struct Availability
        {
            public int MaxAnalogCount;
            public int AvailableAnalogs;

            public bool IsAvailable;
        }

        /// <summary>
        /// Same read and bit test as CheckTheAvailablityOfThisService, but it keeps the mask so
        /// that IsInputAvailable can test single channels without another read.
        /// </summary>
        protected Availability ReadAvailability(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            var availability = new Availability();

            AssignAvaliblityStartAddressLength();
            var data = protocolModBus.ReadOperation(AvailablityAddress, AvailablityLength);

            if (data != null && data.Length >= AvailablityLength && data.Length > 1)
            {
                availability.MaxAnalogCount = data[0];
                availability.AvailableAnalogs = data[1];

                availability.IsAvailable = AVAIL_BIT_VALUES
                                            .Take(availability.MaxAnalogCount)
                                            .Any(val => (availability.AvailableAnalogs & val) == val);
            }

            return availability;
        }

        /// <summary>
        /// inputNum must be 0 to 15 to index AVAIL_BIT_VALUES, and it is not compared with
        /// MaxAnalogCount, so a set bit above that count still reports the channel as available.
        /// </summary>
        protected bool IsInputAvailable(int inputNum, Availability availability)
        {
            return (availability.AvailableAnalogs & AVAIL_BIT_VALUES[inputNum]) == AVAIL_BIT_VALUES[inputNum];
        }
    }
}
