/*
 * Enumerates the Modbus read functions, valued as the standard function codes 1 to 4, and the data
 * types a generic Modbus point can be decoded as.
 */
using System;

namespace Ixvetia.EnergyServer.Model
{
    public enum FunctionType
    {
        ReadCoils = 1,
        ReadDiscreteInputs = 2,
        ReadHoldingRegisters=3,
        ReadInputRegisters=4
    }

    /// <summary>
    /// Members have no explicit values, so they number from Bit = 0 in declaration order.
    /// </summary>
    public enum ModbusGenericDataType
    {
        Bit,
        SignedByte,
        UnsignedByte,
        ByteArray,
        SignedShort,
        UnsignedShort,
        ShortArray,
        SignedInt,
        UnsignedInt,
        IntArray,
        SignedLong,
        UnsignedLong,
        LongArray,
        Double,
        Single,
        BitArray,
        Bool,
        BoolArray
    }

}
