/*
 * A Modbus-style measuring point that carries function code, register address, length, data type,
 * index, load and unit multiplier. New instances take their values from static defaults. After
 * deserialization, a Function of 0 is reset to the defaults, and the same reset runs after
 * serialization. Accept routes visitors to VisitMeasuringPointDcs.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class MeasuringPointDcs : MeasuringPoint
    {
        /// <summary>
        /// These statics are public and not readonly; assigning them changes the values that every
        /// later constructor call uses, and instances already built keep their old values.
        /// </summary>
        public static int DefaultIndex = 1;
        public static int DefaultUnitMultiplier = 1;
        public static FunctionType DefaultFunctionCode = FunctionType.ReadHoldingRegisters;
        public static ModbusGenericDataType DefaultDataType = ModbusGenericDataType.UnsignedShort;
        public static int DefaultLoadNumber = 1;

        private int _address;
        private int _len;
        private ModbusGenericDataType _dataType;
        private FunctionType _function;

        #region Constructor
        public MeasuringPointDcs()
            : base()
        {
            Index = DefaultIndex;
            UnitMultiplier = DefaultUnitMultiplier;
            Function = DefaultFunctionCode;
            DataType = DefaultDataType;
            Load = DefaultLoadNumber;
        }

        /// <summary>
        /// The copy takes IdDevice and IdService from the source explicitly, together with every
        /// Modbus field except OID.
        /// </summary>
        public MeasuringPointDcs(MeasuringPointDcs model)
            : base(model)
        {
            IdDevice = model.IdDevice;
            IdService = model.IdService;
            Index = model.Index;
            UnitMultiplier = model.UnitMultiplier;
            Function = model.Function;
            Address = model.Address;
            Len = model.Len;
            DataType = model.DataType;

            Load = model.Load;
        }
        #endregion

        #region Public properties
        [DataMember]
        public string OID { get; set; }

        [DataMember]
        public FunctionType Function
        {
            get { return _function; }
            set { SetProperty(ref _function, value, () => Function); }
        }

        [DataMember]
        public int Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value, () => Address); }
        }

        [DataMember]
        public int Len
        {
            get { return _len; }
            set { SetProperty(ref _len, value, () => Len); }
        }

        [DataMember]
        public ModbusGenericDataType DataType
        {
            get { return _dataType; }
            set { SetProperty(ref _dataType, value, () => DataType); }
        }
        
        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public int Load { get; set; }

        [DataMember]
        public double UnitMultiplier { get; set; }
        #endregion

        #region Public Methods
        public override object Copy()
        {
            return new MeasuringPointDcs(this);
        }

        /// <summary>
        /// A serializer that does not run constructors leaves Function at 0, which is not a named
        /// FunctionType. In that case Function and DataType are both reset to their defaults, and
        /// any DataType that was read is overwritten. Index, Load and UnitMultiplier get no such
        /// reset.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Function == 0 )
            {
                Function = DefaultFunctionCode;
                DataType = DefaultDataType;
            }
        }

        /// <summary>
        /// After writing, the live object gets the same Function 0 repair; the output already
        /// written keeps the original values.
        /// </summary>
        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            OnDeserialized(context);
        }

        public override object Accept(IValueProviderVisitor visitor, object parameters = null)
        {
            return visitor.VisitMeasuringPointDcs(this, parameters);
        }

        #endregion
    }
}
