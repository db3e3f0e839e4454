/*
 * Lists the value types that can be named: signed and unsigned integers of several widths,
 * floating point, bits, booleans and their arrays.
 */
namespace Rennetix.ServerItExchange
{
    public enum DataType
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
        BoolArray,
    }
}
