/*
 * Named integer error codes, from None at 0 to Access at 6, kept as constants so they compare
 * directly with int values.
 */
using System;

namespace Ixvetia.EnergyServer.Alarm
{
    public static class DataErrorCode
    {
        public const int None = 0;

        public const int Unknown = 1;

        public const int Configuration = 2;

        public const int Exception = 3;

        public const int Forbidden = 4;

        public const int Communication = 5;

        public const int Access = 6;
    }
}
