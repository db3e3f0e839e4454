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

    /// <summary>
    /// Flags: values combine, so 6 means byte and word inversion together.
    /// </summary>
    [Flags]
    public enum DataEncoding
    {
        None = 0,
        BitInversion = 1,
        ByteInversion = 2,
        WordInversion = 4,
    }
}
