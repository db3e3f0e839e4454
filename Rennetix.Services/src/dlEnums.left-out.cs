/*
 * DataType names value encodings by width, sign and array form, counting from Bit at 0 to
 * BoolArray at 17.
 */
using System;

namespace Rennetix.Services
{
	public enum DataType
	{
		Bit = 0,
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
