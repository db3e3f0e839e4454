/*
 * These are combinable bit flags, so ByteInversion | WordInversion equals 6.
 */
using System;

namespace Rennetix.Services
{

    [Flags]
    public enum DataEncoding
    {
        None = 0,
        BitInversion = 1,
        ByteInversion = 2,
        WordInversion = 4,
    }
}
