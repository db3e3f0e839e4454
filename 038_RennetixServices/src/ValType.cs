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
    }
}
