namespace Rennetix.Services
{
    /// <summary>
    /// Data Type  
    /// </summary>
    public enum ValType
    {
        /// <summary>
        /// unsigned 8-bit integer
        /// </summary>
        U8,
        /// <summary>
        /// signed 8 bit integer
        /// </summary>
        S8,
        /// <summary>
        /// unsigned highest 4 bits format xxxx----
        /// </summary>
        U8_H,
        /// <summary>
        /// xxxx---- signed
        /// </summary>
        S8_H,
        /// <summary>
        /// ----xxxx unsigned
        /// </summary>
        U8_L, 
        /// <summary>
        /// ----xxxx signed
        /// </summary>
        S8_L,

        /// <summary>
        /// unsigned 8-bit integer hex
        /// </summary>
        U8_HEX,
        
        /// <summary>
        /// unsigned 16-bit integer
        /// </summary>
        U16,
        /// <summary>
        /// signed 16 bit integer
        /// </summary>
        S16,
        /// <summary>
        /// unsigned 16-bit integer hex
        /// </summary>
        U16_HEX,
        /// <summary>
        /// U16_VER
        /// </summary>
        U16_VER,

        /// <summary>
        /// unsigned 32-bit integer
        /// </summary>
        U32,
        /// <summary>
        /// signed 32 bit integer
        /// </summary>
        S32,
        /// <summary>
        /// unsigned 32-bit integer hex
        /// </summary>
        U32_HEX,
        /// <summary>
        /// U32_VER
        /// </summary>
        U32_VER,
        /// <summary>
        /// U32_IP
        /// </summary>
        U32_IP,

        /// <summary>
        /// unsigned 64-bit integer
        /// </summary>
        U64,
        /// <summary>
        /// signed 64 bit integer
        /// </summary>
        S64,
        /// <summary>
        /// unsigned 64-bit integer hex
        /// </summary>
        U64_HEX,

        /// <summary>
        /// ASCII
        /// </summary>
        STRING,
        /// <summary>
        /// String normalise(Un espace est aussi autorise dans le texte)
        /// </summary>
        STRING_NORM,
        /// <summary>
        /// ASCII 16
        /// </summary>
        STRING_16,
        /// <summary>
        /// date and time
        /// </summary>
        DATETIME,
        /// <summary>
        /// date and time with milliseconds
        /// </summary>
        DATETIME_MS,
        /// <summary>
        /// date and time with day of week
        /// </summary>
        DATETIME_3,
        /// <summary>
        /// date and day of week
        /// </summary>
        DATE_DAYWEEK,
        /// <summary>
        /// time hex
        /// </summary>
        TIME_HEX,

        /// <summary>
        /// float signed 32-bit
        /// </summary>
        F32,
        /// <summary>
        /// float signed 64-bit
        /// </summary>
        F64,

        /// <summary>
        /// bit
        /// </summary>
        BIT,

        // Modbus register types (Rennetix.ProtocolModBus), then the custom-service types
        BYTE,
        BYTE_SIGN,
        BYTE_HI,
        BYTE_LO,
        BYTE_UNSIGN,
        BYTE_LO_SIGN,
        BYTE_ASCII,
        INT_HEX,
        INT_UNSIGN,
        INT_SIGN,
        INT_IPV4,
        INT_VERSION,
        INT_LONG_UNSIGN,
        INT_LONG_SIGN,
        INT_LONG_HEX,
        INT_VERSION_LONG,
        INT_VERSION_4B,
        INT_DATE,
        INT_DATE_HM_S,
        ELEC_FLOAT,
        INT_DATE_MS,
        INT_WORD_UNSIGN,
        INT_WORD_SIGN,
        INT_WORD_HEX,
        INT_DATE_MS_S_UNIX,
        INT_DATE_MS_S,
        LONG_HEX,
        TIMEZONE,
        STRING_ASCII,
        t0_sint,
        t1_bool,
        t7_sint16,
        t8_sint8,
        t11_uint16,
        t12_uint8,
        t16_int16,
        t17_int8,
        t27_dbl,
        t28_real,
        t29_enum,
    }
}
