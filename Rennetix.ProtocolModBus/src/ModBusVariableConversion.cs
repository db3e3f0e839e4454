/*
 * Turns Modbus register words into display strings according to a ValType, and converts dates and
 * 32-bit values to and from register arrays. BaseValue is the entry point. With an encoding given,
 * it hands off to ConvertData, which reorders bytes through CreateByteArray and reads them with
 * BitConverter. Without one, it first returns the Reserved text when the words hold the type's
 * no-data pattern, and otherwise formats the value by hand. GetSizeOfValue gives the word count
 * both paths rely on, and intToFloat decodes raw single-precision bits for ELEC_FLOAT.
 */
using Rennetix.Services;
using System;
using System.Text;
using System.Globalization;

namespace Rennetix.ProtocolModBus
{
    public static class ModBusVariableConversion
    {
        /// <summary>
        /// Shift amounts that place 16-bit words inside 32- and 64-bit values; SHIFT_48_BIT minus
        /// multiples of SHIFT_16_BIT walks a 64-bit value from its top word down.
        /// </summary>
        private static readonly byte SHIFT_8_BIT = 8;
        private static readonly byte SHIFT_16_BIT = 16;
        private static readonly byte SHIFT_32_BIT = 32;
        private static readonly byte SHIFT_48_BIT = 48;

        /// <summary>
        /// Masks that keep only the low 16 bits after shifting, so each extracted piece fits
        /// Convert.ToUInt16 without an OverflowException.
        /// </summary>
        private static readonly ulong MASK_64_TO_16 = (ulong)65535;
        private static readonly uint MASK_32_TO_16 = (uint)65535;
        /// <summary>
        /// Text returned for a type's no-data pattern; ModBusValueAG matches it case-insensitively
        /// and replaces it with null.
        /// </summary>
        public static readonly string Reserved = "Reserved";

        /// <summary>
        /// Returns milliseconds, not seconds, since the Unix epoch, and DateTime.MinValue stands
        /// for the current time. A source whose Kind is Unspecified, like the values built from new
        /// DateTime(2000, 1, 1) in BaseValue, is treated by ToUniversalTime as local time, so the
        /// result moves with the host's UTC offset. On a UTC host that base value gives
        /// 946684800000.
        /// </summary>
        public static long? ToUnixTimestamp(DateTime source)
        {
            DateTime dateTime = source == DateTime.MinValue ? DateTime.UtcNow : (source.ToUniversalTime());

            DateTime utcDate = TimeZoneInfo.ConvertTimeToUtc(dateTime);

            Int64 retval = new Int64();
            retval = (Int64)(utcDate - new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;

            return retval;
        }

        /// <summary>
        /// Joins four words, first word most significant, into a millisecond count added to the
        /// base new DateTime(2000, 1, 1); {0, 0, 0, 1000} gives one second past the base.
        /// TimeSpan.FromMilliseconds throws for counts beyond TimeSpan's range, and the catch turns
        /// that into zero, so the base itself is returned. Needs at least four elements.
        /// </summary>
        public static DateTime DateConversionTableToValue(UInt16[] Date)
        {
            ulong Duration1 = Convert.ToUInt64(Date[0]) & 0xFFFF;
            ulong Duration2 = Convert.ToUInt64(Date[1]) & 0xFFFF;
            ulong Duration3 = Convert.ToUInt64(Date[2]) & 0xFFFF;
            ulong Duration4 = Convert.ToUInt64(Date[3]) & 0xFFFF;

            ulong Duration = Duration1 << SHIFT_48_BIT | Duration2 << SHIFT_32_BIT | Duration3 << SHIFT_16_BIT | Duration4;

            TimeSpan duration;
            try
            {
                duration = TimeSpan.FromMilliseconds(Duration);
            }
            catch
            {
                duration = TimeSpan.FromMilliseconds(0);
            }

            return new DateTime(2000, 1, 1) + duration;
        }
        /// <summary>
        /// Splits a 64-bit value into four words, most significant first. Step i shifts right by 48
        /// - 16*i, that is by 48, 32, 16 and then 0. Example: 0x0001000200030004 gives {1, 2, 3,
        /// 4}, the layout DateConversionTableToValue reads back.
        /// </summary>
        public static UInt16[] DateConversionValueToTable(ulong Date)
        {
            UInt16[] result = new UInt16[4];
            ulong tmp;

            for (byte i = 0; i < 4; i++)
            {
                tmp = Date >> (SHIFT_48_BIT - (SHIFT_16_BIT * i));
                tmp &= MASK_64_TO_16;
                result[i] = Convert.ToUInt16(tmp);
            }

            return result;
        }

        /// <summary>
        /// The first register is the high word: {0x0001, 0x0002} gives 0x00010002 = 65538. Only the
        /// first two elements are read.
        /// </summary>
        public static UInt32 UInt32ConversionTableToValue(UInt16[] regs)
        {
            return (Convert.ToUInt32(regs[0]) & 0xFFFF) << SHIFT_16_BIT | (UInt32)regs[1];
        }
        /// <summary>
        /// Shifts by 16 and then by 0, so result[0] is the high word: 65538 gives {1, 2}, mirroring
        /// UInt32ConversionTableToValue.
        /// </summary>
        public static UInt16[] UInt32ConversionValueToTable(UInt32 Duration)
        {
            UInt16[] result = new UInt16[2];
            UInt32 tmp;

            for (byte i = 0; i < 2; i++)
            {
                tmp = Duration >> (SHIFT_16_BIT - (SHIFT_16_BIT * i));
                tmp &= MASK_32_TO_16;
                result[i] = Convert.ToUInt16(tmp);
            }

            return result;
        }

        /// <summary>
        /// register1 fills bytes 0-1 and register0 fills bytes 2-3, each low byte first.
        /// BitConverter.ToSingle reads in host byte order, so on a little-endian host register0 is
        /// the high word. Example: register0 = 0x3F80 and register1 = 0 give 1.0f.
        /// </summary>
        public static float ConversionToSingleValue(UInt16 register0, UInt16 register1)
        {
            byte[] tmp_array = new byte[4];
            float result_value;
            ushort MAX_SIZE_UNIT16 = (ushort)0xff;

            tmp_array[2] = (byte)(register0 & MAX_SIZE_UNIT16);
            tmp_array[3] = (byte)((register0 >> 8) & MAX_SIZE_UNIT16);

            tmp_array[0] = (byte)(register1 & MAX_SIZE_UNIT16);
            tmp_array[1] = (byte)((register1 >> 8) & MAX_SIZE_UNIT16);

            result_value = BitConverter.ToSingle(tmp_array, 0);

            return result_value;
        }

        /// <summary>
        /// GetSizeOfValue runs first, so a type missing from its table throws before any
        /// conversion, even when an encoding is given. data[0] is read unconditionally, so an empty
        /// array throws IndexOutOfRangeException. data[1], data[2] and data[3] are only read inside
        /// the nested default branches, so one-word types work with a one-element array while wider
        /// types need as many words as they consume.
        /// </summary>
        public static string BaseValue(UInt16[] data, ValType valType, int? encoding)
        {
            var size = GetSizeOfValue(valType);
            int data0 = data[0];
            string value;

            // A non-null encoding skips the Reserved checks and uses ConvertData's byte ordering
            // instead. A type that ConvertData does not list yields an empty string there rather
            // than an exception.
            if (encoding != null)
            {
                value = ConvertData(data, valType, (int)encoding);
            }
            else //check if a specific value is representing a "no data" value
            {
                // First pass: no-data patterns for the one-word types. BYTE_LO and BYTE_HI test
                // the upper byte against 0x7F and 0xFF, the signed byte types test the lower byte
                // against 0x7F, and the whole-word types test 32767 or 65535. A match returns
                // Reserved at once.
                switch (valType)
                {
                    case ValType.BYTE_LO:
                        if (((data0 & 0xFF00) >> 8) == 0x7F) return Reserved;
                        break;
                    case ValType.BYTE_HI:
                        if (((data0 & 0xFF00) >> 8) == 0xFF) return Reserved;
                        break;
                    case ValType.BYTE_LO_SIGN:
                    case ValType.BYTE_SIGN:
                        if ((data0 & 0xFF) == 0x7F) return Reserved;
                        break;
                    case ValType.BYTE:
                    case ValType.BYTE_UNSIGN:
                    case ValType.INT_HEX:
                    case ValType.BYTE_ASCII:
                        if ((data0 & 0xFF) == 0xFF) return Reserved;
                        break;
                    case ValType.INT_SIGN:
                        if (data0 == 32767) return Reserved;
                        break;
                    case ValType.INT_UNSIGN:
                    case ValType.INT_IPV4:
                    case ValType.INT_VERSION:
                        if (data0 == 65535) return Reserved;
                        break;
                    default:
                        break;
                }
                //Manage the conversion for each type
                switch (valType)
                {
                    case ValType.BYTE_LO:
                        {
                            // Reads the upper byte as signed: data0 = 0x8000 gives -128 and 0x0500
                            // gives 5. The lower byte is ignored.
                            sbyte resSByte = (sbyte)((data0 & 0xFF00) >> 8);
                            short resShort = (short)resSByte;
                            value = resShort.ToString();
                        }
                        break;
                    case ValType.BYTE_HI:
                        {
                            // Reads the upper byte as unsigned: 0x8000 gives 128.
                            uint resUInt = (uint)((data0 & 0xFF00) >> 8);
                            value = resUInt.ToString();
                        }
                        break;
                    case ValType.BYTE_LO_SIGN:
                        {
                            // Reads the lower byte as signed: 0x00FE gives -2.
                            sbyte resSByte = (sbyte)(data0 & 0xFF);
                            short resShort = (short)resSByte;
                            value = resShort.ToString();
                        }
                        break;
                    case ValType.BYTE_UNSIGN:
                        {
                            byte resByte = (byte)(data0 & 0xFF);
                            value = resByte.ToString();
                        }
                        break;
                    case ValType.BYTE_SIGN:
                        {
                            // In the default unchecked context the sbyte cast keeps only the lower
                            // byte, so 0x01FE gives -2, the same result as BYTE_LO_SIGN.
                            sbyte resSByte = (sbyte)data0;
                            value = resSByte.ToString();
                        }
                        break;
                    case ValType.INT_SIGN:
                        {
                            short resShort = (short)data0;
                            value = resShort.ToString();
                        }
                        break;
                    case ValType.BYTE_ASCII:
                        {
                            // Prints the lower byte as a decimal number, not as a character:
                            // 0x0041 gives 65.
                            byte resByte = (byte)data0;
                            value = resByte.ToString();
                        }
                        break;
                    case ValType.BYTE:
                    case ValType.INT_UNSIGN:
                        {
                            // BYTE shares this case and prints the whole word, not one byte:
                            // 0x0123 gives 291.
                            ushort resUshort = (ushort)data0;
                            value = resUshort.ToString();
                        }
                        break;
                    case ValType.INT_HEX:
                        {
                            // Lowercase hex of the whole word, padded with zeros to at least two
                            // digits and never cut: 0x5 gives 0x05 and 0x1234 gives 0x1234.
                            string valeurHexa = Convert.ToString(data0, 16);

                            string valeurFinal = "0x";
                            for (int i = valeurHexa.Length; i < 2; i++)
                                valeurFinal += "0";
                            valeurFinal += valeurHexa;

                            value = valeurFinal;
                        }
                        break;
                    case ValType.INT_IPV4:
                        {
                            // Same as INT_HEX but padded to four digits: 0xA gives 0x000a.
                            string valeurHexa = Convert.ToString(data0, 16);

                            string valeurFinal = "0x";
                            for (int i = valeurHexa.Length; i < 4; i++)
                                valeurFinal += "0";
                            valeurFinal += valeurHexa;

                            value = valeurFinal;
                        }
                        break;
                    case ValType.INT_VERSION:
                        {
                            // Pads to four hex digits, then prints each byte in decimal with a dot
                            // between them: 0x0A14 gives 10.20 and 0x0102 gives 1.2.
                            string valeurHexa = Convert.ToString(data0, 16);

                            // Si on a pas assez d'octet, on met des 0
                            for (int i = valeurHexa.Length; i < 4; i++)
                                valeurHexa = ("0") + valeurHexa;

                            string valeurFinalSegmentee = "";

                            for (int i = 0; i < 2; i++)
                            {
                                // On ajoute des '.' pour la partie ie entre 2 segments mais pas à la fin
                                string tmp = valeurHexa.Substring(i * 2, 2);
                                int iTmp = Convert.ToUInt16(tmp, 16);
                                valeurFinalSegmentee += Convert.ToString(iTmp);
                                if (i < 1)
                                    valeurFinalSegmentee += ".";
                            }

                            value = valeurFinalSegmentee;
                        }
                        break;
                    case ValType.STRING:
                    case ValType.TIMEZONE:
                        {
                            // A size of 0 from GetSizeOfValue means the whole array is used. Each
                            // word contributes its high byte and then its low byte, and
                            // nIndexLimit records the first zero byte. Example: {0x4142, 0x4300}
                            // gives bytes 41 42 43 00, a limit of 3, and the text ABC.
                            size = (size == 0) ? data.Length : size;

                            byte[] aDataByte = new byte[size * 2];
                            int nIndexLimit = 0;
                            for (int i = 0; i < size; i++)
                            {
                                aDataByte[i * 2] = (byte)(data[i] >> 8);
                                aDataByte[i * 2 + 1] = (byte)(data[i] & 0xFF);

                                if (aDataByte[i * 2] == 0 && nIndexLimit == 0)
                                {
                                    nIndexLimit = i * 2;
                                }
                                if (aDataByte[i * 2 + 1] == 0 && nIndexLimit == 0)
                                {
                                    nIndexLimit = i * 2 + 1;
                                }
                            }

                            //if nIndexLimit = 0 => there are no empty character to cut
                            if (nIndexLimit == 0)
                            {
                                // No zero byte was found, so every byte is kept. A zero in the
                                // very first byte also leaves the limit at 0, which is why the
                                // next check tests aDataByte[0] on its own and returns empty text.
                                nIndexLimit = size * 2;
                            }

                            // Avoid to use substring in all cases.
                            // If data is null => this will crash the app
                            if (aDataByte.Length == 0 || aDataByte[0] == 0)
                            {
                                //return empty data
                                value = "";
                            }
                            else
                            {
                                UTF8Encoding encodedString = new UTF8Encoding();

                                string str = string.Empty;
                                try
                                {
                                    // The limit counts bytes while Substring counts decoded
                                    // characters. With multi-byte UTF-8 sequences the decoded
                                    // string can be shorter than the limit; Substring then throws
                                    // and the fallback text is returned.
                                    str = encodedString.GetString(aDataByte).Substring(0, nIndexLimit);
                                }
                                catch
                                {
                                    str = "UTF8 error encoding";
                                }
                                value = str;
                            }
                        }
                        break;
                    case ValType.STRING_ASCII:
                        {
                            byte[] aDataByte = new byte[size];

                            int nIndexLimit = 0;
                            for (int i = 0; i < size; i++)
                            {
                                aDataByte[i] = (byte)data0;
                                if (aDataByte[i] == 0 && nIndexLimit == 0)
                                {
                                    nIndexLimit = i;
                                }
                            }
                            //if nIndexLimit = 0 => there are no empty character to cut
                            if (nIndexLimit == 0)
                            {
                                nIndexLimit = size;
                            }

                            UTF8Encoding encodedString = new UTF8Encoding();

                            string str = string.Empty;
                            try
                            {
                                str = encodedString.GetString(aDataByte).Substring(0, nIndexLimit);
                            }
                            catch
                            {
                                str = "UTF8 error encoding";
                            }
                            value = str;
                        }
                        break;
                    default:
                        {
                            // Two-word types start here. The words are combined as (data0 << 16) +
                            // data1 in int, which wraps negative when data0 is 0x8000 or above.
                            // The no-data patterns are 0x7FFF 0xFFFF for INT_LONG_SIGN
                            // (int.MaxValue), and 0xFFFF 0xFFFF, which sums to -1, for the
                            // unsigned, hex, version, date and float types.
                            int data1 = data[1];

                            switch (valType)
                            {
                                case ValType.INT_LONG_SIGN:
                                    if (((data0 << 16) + data1) == int.MaxValue)
                                        return Reserved;
                                    break;
                                case ValType.INT_LONG_UNSIGN:
                                case ValType.INT_LONG_HEX:
                                case ValType.INT_VERSION_LONG:
                                case ValType.INT_VERSION_4B:
                                case ValType.INT_DATE:
                                case ValType.INT_DATE_HM_S:
                                case ValType.ELEC_FLOAT:
                                    if (((data0 << 16) + data1) == -1)
                                        return Reserved;
                                    break;
                                default:
                                    break;
                            }

                            switch (valType)
                            {
                                case ValType.INT_LONG_SIGN:
                                    {
                                        int resInt = (data0 << 16) + data1;
                                        value = resInt.ToString();
                                    }
                                    break;
                                case ValType.INT_LONG_UNSIGN:
                                    {
                                        // Casting the possibly negative int back to uint restores
                                        // the full unsigned range: {0xFFFF, 0xFFFE} gives
                                        // 4294967294.
                                        uint resUInt = (uint)((data0 << 16) + data1);
                                        value = resUInt.ToString();
                                    }
                                    break;
                                case ValType.INT_LONG_HEX:
                                    {
                                        // Convert.ToString of a negative int already yields eight
                                        // two's-complement hex digits, so the padding only matters
                                        // for small values: {0x0001, 0x00FF} gives 0x000100ff.
                                        string valeurHexa = Convert.ToString((data0 << 16) + data1, 16);

                                        string valeurFinal = "0x";
                                        for (int i = valeurHexa.Length; i < 8; i++)
                                            valeurFinal += "0";
                                        valeurFinal += valeurHexa;

                                        value = valeurFinal;
                                    }
                                    break;
                                case ValType.INT_VERSION_LONG:
                                case ValType.INT_VERSION_4B:
                                    {
                                        // Prints four bytes in decimal, most significant first,
                                        // joined by dots: {0x0102, 0x0304} gives 1.2.3.4.
                                        string valeurHexa = Convert.ToString((data0 << 16) + data1, 16);

                                        // Si on a pas assez d'octet, on met des 0
                                        for (int i = valeurHexa.Length; i < 8; i++)
                                            valeurHexa = ("0") + valeurHexa;

                                        string valeurFinalSegmentee = "";

                                        for (int i = 0; i < 4; i++)
                                        {
                                            // On ajoute des '.' pour la partie ie entre 2 segments mais pas à la fin
                                            string tmp = valeurHexa.Substring(i * 2, 2);
                                            int iTmp = Convert.ToUInt16(tmp, 16);
                                            valeurFinalSegmentee += Convert.ToString(iTmp);
                                            if (i < 3)
                                                valeurFinalSegmentee += ".";
                                        }

                                        value = valeurFinalSegmentee;
                                    }
                                    break;
                                case ValType.INT_DATE:
                                    {
                                        // The 32-bit value counts seconds from the base;
                                        // ToUnixTimestamp then turns it into Unix milliseconds,
                                        // including the host-offset shift described there. On a
                                        // UTC host, {0, 60} gives 946684860000.
                                        uint count_second = (uint)((data0 << 16) + data1);

                                        DateTime date = new DateTime(2000, 1, 1); // initial time    
                                        date = date.AddSeconds(count_second);

                                        long? unix_timestamp = ToUnixTimestamp(date);

                                        value = unix_timestamp.ToString();
                                    }
                                    break;
                                case ValType.INT_DATE_HM_S:
                                    {
                                        string date = "";

                                        // Builds xx:xx:xx from three bytes, each as two digits:
                                        // data0's high and low bytes and data1's high byte.
                                        // data1's low byte is ignored, so {0x0C1E, 0x2D00} gives
                                        // 12:30:45.
                                        date += string.Format("{0:00}", (data0 >> 8));
                                        date += (":");
                                        date += string.Format("{0:00}", (data0 & 0xFF));
                                        date += (":");
                                        date += string.Format("{0:00}", (data1 >> 8));

                                        value = date;
                                    }
                                    break;
                                case ValType.ELEC_FLOAT: //IEEE 32-bit floating point value
                                    {
                                        // The raw 32 bits, high word first, are decoded by
                                        // intToFloat rather than by BitConverter, so host byte
                                        // order plays no part: {0x3FC0, 0} gives 1.5.
                                        int icount = (data0 << 16) + data1;

                                        float fValue;

                                        fValue = intToFloat(icount);

                                        value = fValue.ToString("G", CultureInfo.InvariantCulture);
                                    }
                                    break;
                                case ValType.LONG_HEX:
                                    {
                                        // Returns at once instead of through the shared return;
                                        // the text comes from ToString on a four-word value built
                                        // from the first four words.
                                        return new FourWordsGenericModBusValue(data[0], data[1], data[2], data[3]).ToString();
                                    }
                                default:
                                    {
                                        // Three-word types start here and read data[2].
                                        int data2 = data[2];

                                        switch (valType)
                                        {
                                            case ValType.INT_DATE_MS:
                                                {
                                                    // Only all three words at 0xFFFF count as no data.
                                                    // Otherwise the six bytes print as two-digit pairs
                                                    // in the form aa/bb/cc dd:ee:ff, high byte before
                                                    // low byte: {0x1803, 0x0F0A, 0x1E2D} gives 24/03/15
                                                    // 10:30:45.
                                                    if ((data0 == (ushort)65535) && (data1 == (ushort)65535) && data2 == (ushort)65535)
                                                    {
                                                        value = Reserved;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        string date = "";

                                                        date += string.Format("{0:00}", (data0 >> 8));
                                                        date += ("/");
                                                        date += string.Format("{0:00}", (data0 & 0xFF));
                                                        date += ("/");
                                                        date += string.Format("{0:00}", (data1 >> 8));
                                                        date += (" ");
                                                        date += string.Format("{0:00}", (data1 & 0xFF));
                                                        date += (":");
                                                        date += string.Format("{0:00}", (data2 >> 8));
                                                        date += (":");
                                                        date += string.Format("{0:00}", (data2 & 0xFF));

                                                        value = date;
                                                    }
                                                }
                                                break;
                                            default:
                                                {
                                                    // Four-word types start here. All four words at
                                                    // 0xFFFF mean no data, except for INT_WORD_SIGN,
                                                    // whose pattern starts with 0x7FFF. Because this
                                                    // check comes before the final switch, an unhandled
                                                    // type still returns Reserved for that pattern
                                                    // instead of reaching the exception.
                                                    var data3 = data[3];

                                                    switch (valType)
                                                    {
                                                        case ValType.INT_WORD_SIGN:
                                                            if ((data0 == 32767) && (data1 == 65535) && data2 == 65535 && data3 == 65535) return Reserved;
                                                            break;
                                                        default:
                                                            if ((data0 == 65535) && (data1 == 65535) && data2 == 65535 && data3 == 65535) return Reserved;
                                                            break;
                                                    }
                                                    switch (valType)
                                                    {
                                                        case ValType.INT_WORD_SIGN:
                                                            {
                                                                // Shifting in long lets a first word of 0x8000 or
                                                                // more give a negative result: {0xFFFF, 0xFFFF,
                                                                // 0xFFFF, 0xFFFE} gives -2.
                                                                long resLong = ((long)data0 << 48) + ((long)data1 << 32) + ((long)data2 << 16) + data3;
                                                                value = resLong.ToString();
                                                            }
                                                            break;
                                                        case ValType.INT_WORD_UNSIGN:
                                                            {
                                                                // Same layout, read unsigned: the same four words
                                                                // give 18446744073709551614.
                                                                ulong resulong = ((ulong)data0 << 48) + ((ulong)data1 << 32) + ((ulong)data2 << 16) + data3;
                                                                value = resulong.ToString();
                                                            }
                                                            break;
                                                        case ValType.INT_WORD_HEX:
                                                            {
                                                                // Each 32-bit half is turned into hex and padded to
                                                                // eight digits on its own, upper half first: {0, 1,
                                                                // 0, 2} gives 0x0000000100000002.
                                                                string valeurHexa1 = Convert.ToString((data2 << 16) + data3, 16);
                                                                string valeurHexa2 = Convert.ToString((data0 << 16) + data1, 16);

                                                                string valeurFinal = "0x";
                                                                for (int i = valeurHexa2.Length; i < 8; i++)
                                                                    valeurFinal += "0";
                                                                valeurFinal += valeurHexa2;
                                                                for (int i = valeurHexa1.Length; i < 8; i++)
                                                                    valeurFinal += "0";
                                                                valeurFinal += valeurHexa1;

                                                                value = valeurFinal;
                                                            }
                                                            break;
                                                        case ValType.INT_DATE_MS_S:
                                                            {
                                                                string date = "";

                                                                // Same byte layout as INT_DATE_MS, with data3's high
                                                                // byte appended after a space; data3's low byte is
                                                                // ignored.
                                                                date += string.Format("{0:00}", (data0 >> 8));
                                                                date += ("/");
                                                                date += string.Format("{0:00}", (data0 & 0xFF));
                                                                date += ("/");
                                                                date += string.Format("{0:00}", (data1 >> 8));
                                                                date += (" ");
                                                                date += string.Format("{0:00}", (data1 & 0xFF));
                                                                date += (":");
                                                                date += string.Format("{0:00}", (data2 >> 8));
                                                                date += (":");
                                                                date += string.Format("{0:00}", (data2 & 0xFF));
                                                                date += (" ");
                                                                date += string.Format("{0:00}", (data3 >> 8));

                                                                value = date;
                                                            }
                                                            break;
                                                        case ValType.INT_DATE_MS_S_UNIX:
                                                            {
                                                                try
                                                                {
                                                                    // Counts milliseconds from the base and converts
                                                                    // them to Unix milliseconds through ToUnixTimestamp.
                                                                    // AddMilliseconds throws ArgumentOutOfRangeException
                                                                    // when the result passes DateTime's range, and the
                                                                    // catch returns placeholder text instead.
                                                                    ulong count_mili_second = ((ulong)data0 << 48) + ((ulong)data1 << 32) + ((ulong)data2 << 16) + data3;

                                                                    DateTime date = new DateTime(2000, 1, 1); // initial time    
                                                                    date = date.AddMilliseconds(count_mili_second);
                                                                    
                                                                    value = ToUnixTimestamp(date).ToString();
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    value = "??/??/?? ??:??:??.???";
                                                                }
                                                            }
                                                            break;
                                                        default:
                                                            // Reached by types that pass GetSizeOfValue but have
                                                            // no conversion above, such as the t-prefixed types
                                                            // when no encoding is given; they need four words to
                                                            // get this far.
                                                            throw new Exception("Unknown value type");
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            return value;
        }

        /// <summary>
        /// Reorders the words into bytes with CreateByteArray, then reads them with the
        /// BitConverter method that matches the type. An exception inside the switch, such as a
        /// read past the array end, is swallowed and leaves an empty string, as does any type not
        /// listed. Results use the current culture's ToString, so floats can carry a decimal comma.
        /// CreateByteArray runs before the try, so too few words throw to the caller.
        /// </summary>
        private static string ConvertData(UInt16[] shortArray, ValType valType, int encoding)
        {
            string s = string.Empty;
            byte[] b = CreateByteArray(shortArray, valType, encoding);

            try
            {
                switch (valType)
                {
                    case ValType.BYTE:
                    case ValType.BYTE_ASCII:
                    case ValType.t1_bool:
                    case ValType.t12_uint8:
                        {
                            // One-byte types read b[0], the first byte after reordering; which
                            // half of the word that is depends on the encoding bits.
                            s = b[0].ToString();
                            break;
                        }
                    case ValType.BYTE_SIGN:
                    case ValType.t8_sint8:
                    case ValType.t17_int8:
                        {
                            s = ((sbyte)b[0]).ToString();
                            break;
                        }
                    case ValType.INT_UNSIGN:
                    case ValType.t11_uint16:
                    case ValType.t29_enum:
                        {
                            s = BitConverter.ToUInt16(b, 0).ToString();
                            break;
                        }
                    case ValType.INT_SIGN:
                    case ValType.t0_sint:
                    case ValType.t7_sint16:
                    case ValType.t16_int16:
                        {
                            s = BitConverter.ToInt16(b, 0).ToString();
                            break;
                        }
                    case ValType.INT_LONG_UNSIGN:
                        {
                            s = BitConverter.ToUInt32(b, 0).ToString();
                            break;
                        }
                    case ValType.INT_LONG_SIGN:
                        {
                            s = BitConverter.ToInt32(b, 0).ToString();
                            break;
                        }
                    case ValType.ELEC_FLOAT:
                    case ValType.t28_real:
                        {
                            // Formats with the current culture here, unlike the invariant
                            // formatting BaseValue uses for ELEC_FLOAT.
                            s = BitConverter.ToSingle(b, 0).ToString();
                            break;
                        }
                    case ValType.INT_WORD_UNSIGN:
                        {
                            s = BitConverter.ToUInt64(b, 0).ToString();
                            break;
                        }
                    case ValType.INT_WORD_SIGN:
                        {
                            s = BitConverter.ToInt64(b, 0).ToString();
                            break;
                        }
                    case ValType.LONG_HEX:
                    case ValType.t27_dbl:
                        {
                            s = BitConverter.ToDouble(b, 0).ToString();
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }

            return s;
        }
        /// <summary>
        /// Encoding bits 2 and 1 choose the byte layout, and both BitConverter.GetBytes and the
        /// later BitConverter reads use host order. On a little-endian host, words {0x1122, 0x3344}
        /// read as UInt32 give 0x22114433 with both bits, 0x11223344 with bit 2 only, 0x44332211
        /// with bit 1 only and 0x33441122 with neither. Other encoding bits are ignored.
        /// </summary>
        private static byte[] CreateByteArray(UInt16[] shortArray, ValType valType, int encoding)
        {
            var size = GetSizeOfValue(valType);
            // String types have size 0 and get an empty array.
            byte[] array = new byte[size * 2];
            if ((encoding & (1 << 2)) != 0 && (encoding & (1 << 1)) != 0)
            {
                // Both bits: words fill from the end of the array and each word's two bytes are
                // swapped.
                for (int i = 0; i < size; i++)
                {
                    byte[] tmp = BitConverter.GetBytes(shortArray[i]);
                    array[(array.Length - 1) - i * 2] = tmp[0];
                    array[(array.Length - 2) - i * 2] = tmp[1];
                }
            }
            else if ((encoding & (1 << 2)) != 0)
            {
                // Bit 2 only: words fill from the end and keep host order inside each word, which
                // on a little-endian host reverses the whole byte sequence.
                for (int i = 0; i < size; i++)
                {
                    byte[] tmp = BitConverter.GetBytes(shortArray[i]);
                    array[(array.Length - 1) - i * 2] = tmp[1];
                    array[(array.Length - 2) - i * 2] = tmp[0];
                }
            }
            else if ((encoding & (1 << 1)) != 0)
            {
                // Bit 1 only: words fill from the start with each word's two bytes swapped.
                for (int i = 0; i < size; i++)
                {
                    byte[] tmp = BitConverter.GetBytes(shortArray[i]);
                    array[i * 2] = tmp[1];
                    array[i * 2 + 1] = tmp[0];
                }
            }
            else
            {
                // Neither bit: words and their bytes are copied in host order.
                for (int i = 0; i < size; i++)
                {
                    byte[] tmp = BitConverter.GetBytes(shortArray[i]);
                    array[i * 2] = tmp[0];
                    array[i * 2 + 1] = tmp[1];
                }
            }

            return array;
        }
        /// <summary>
        /// Number of 16-bit words each type occupies: 1, 2, 3 or 4, or 0 for the string types,
        /// which BaseValue takes to mean the whole array. Any other type throws, and because
        /// BaseValue and CreateByteArray call this first, that exception comes before any
        /// conversion.
        /// </summary>
        public static int GetSizeOfValue(ValType type)
        {
            int size = 0;
            switch (type)
            {
                case ValType.BYTE:
                case ValType.BYTE_SIGN:
                case ValType.BYTE_HI:
                case ValType.BYTE_LO:
                case ValType.BYTE_UNSIGN:
                case ValType.BYTE_LO_SIGN:
                case ValType.INT_HEX:
                case ValType.INT_UNSIGN:
                case ValType.INT_SIGN:
                case ValType.INT_IPV4:
                case ValType.INT_VERSION:
                case ValType.BYTE_ASCII:
                case ValType.t0_sint:
                case ValType.t1_bool:
                case ValType.t7_sint16:
                case ValType.t8_sint8:
                case ValType.t11_uint16:
                case ValType.t12_uint8:
                case ValType.t16_int16:
                case ValType.t17_int8:
                case ValType.t29_enum:
                    size = 1;
                    break;
                case ValType.INT_LONG_UNSIGN:
                case ValType.INT_LONG_SIGN:
                case ValType.INT_LONG_HEX:
                case ValType.INT_VERSION_LONG:
                case ValType.INT_VERSION_4B:
                case ValType.INT_DATE:
                case ValType.INT_DATE_HM_S:
                case ValType.ELEC_FLOAT:
                case ValType.t28_real:
                    size = 2;
                    break;
                case ValType.INT_DATE_MS:
                    size = 3;
                    break;
                case ValType.INT_WORD_UNSIGN:
                case ValType.INT_WORD_SIGN:
                case ValType.INT_WORD_HEX:
                case ValType.INT_DATE_MS_S_UNIX:
                case ValType.INT_DATE_MS_S:
                case ValType.LONG_HEX:
                case ValType.t27_dbl:
                    size = 4;
                    break;
                case ValType.STRING:
                case ValType.TIMEZONE:
                case ValType.STRING_ASCII:
                    size = 0;
                    break;
                default:
                    throw new Exception("unknown value type " + type.ToString());
            }
            return size;
        }

        /// <summary>
        /// Decodes single-precision bits arithmetically: the sign from bit 31, the exponent from
        /// bits 30-23 minus 127, and the mantissa from bits 22-0 as a sum of negative powers of two
        /// plus the implicit 1. Example: 0x3FC00000 has exponent 0 and mantissa 0.5, giving 1.5.
        /// </summary>
        private static float intToFloat(int value)
        {
            int SIGN_PATTERN = Int32.MinValue; //0x80000000;
            int sign = 1;
            if ((value & SIGN_PATTERN) != 0) sign = -1;

            // Shifting left by one drops the sign bit, so the following shift by 24 leaves exactly
            // the eight exponent bits.
            uint exp = (uint)(value << 1);
            exp >>= 24;
            // For stored exponents below 127 the unsigned subtraction wraps around; the (short)
            // cast in the return keeps the low 16 bits, which recovers the negative exponent. For
            // 0x3F000000 the wrapped value 0xFFFFFFFF becomes -1, giving 2^-1 = 0.5.
            exp -= 127;

            double iSum = 0;
            for (int i = 0; i < 23; i++)
            {
                // Bit 22 adds 1/2 and bit 21 adds 1/4, down to bit 0, which adds 2^-23.
                if ((value & 1 << (22 - i)) != 0)
                {
                    iSum += Math.Pow(2, -i - 1);
                }
            }

            return (float)(sign * Math.Pow(2, (short)exp) * (1 + iSum));
        }
    }
}
