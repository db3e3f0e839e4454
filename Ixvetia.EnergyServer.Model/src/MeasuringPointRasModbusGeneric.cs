/*
 * Extends the measuring point with Modbus read settings: function code, start address, length and
 * data type. A new point defaults to reading holding registers as unsigned shorts. The copy
 * constructor chains to the base copy constructor for the shared fields, then copies these four.
 * Copy exposes that through the virtual ValueProvider method.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class MeasuringPointRasModbusGeneric : MeasuringPointRas
    {
        /// <summary>
        /// Default Modbus function for a new point; the parameterless constructor assigns
        /// it to Function.
        /// </summary>
        public readonly FunctionType DefaultFunctionCode = FunctionType.ReadHoldingRegisters;
        /// <summary>
        /// Default decoding is UnsignedShort, the width of one Modbus register.
        /// </summary>
        public readonly ModbusGenericDataType DefaultDataType = ModbusGenericDataType.UnsignedShort;
        
        public MeasuringPointRasModbusGeneric()
        {
            Function = DefaultFunctionCode;
            DataType = DefaultDataType;
        }

        public MeasuringPointRasModbusGeneric(MeasuringPointRasModbusGeneric model)
            : base(model)
        {
            Function = model.Function;
            Address = model.Address;
            Len = model.Len;
            DataType = model.DataType;
        }

        [DataMember]
        public FunctionType Function { get; set; }
    
        [DataMember]
        public int Address { get; set; }

        [DataMember]
        public int Len { get; set; }

        [DataMember]
        public ModbusGenericDataType DataType { get; set; }

        /// <summary>
        /// Overrides ValueProvider.Copy, so the Variable copy constructor gets a full duplicate of
        /// this subtype instead of the base default, which returns null.
        /// </summary>
        public override object Copy()
        {
            return new MeasuringPointRasModbusGeneric(this);
        }

    }
}
