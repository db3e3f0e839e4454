/*
 * Translates device-side unit codes into the device-independent UNIT_TYPE. Alias codes fold
 * together, and kilo prefixes are preserved rather than scaled; unlisted codes become none.
 */
using System;
using System.Linq;
using Rennetix.Services;

namespace Rennetix.Services
{
    public static class Unit_Type_Device_Side_Extensions
    {
        /// <summary>
        /// Convert from UNIT_TYPE_DEVICE_SIDE which is device dependant to UNIT_TYPE which is device side independant
        /// </summary>
        /// <param name="untiTypeDeviceSide"></param>
        /// <returns></returns>
        public static UNIT_TYPE ConvertToUnitType(this UNIT_TYPE_DEVICE_SIDE untiTypeDeviceSide)
        {
            UNIT_TYPE retVal;

            switch (untiTypeDeviceSide)
            {
                case UNIT_TYPE_DEVICE_SIDE.w: { retVal = UNIT_TYPE.w; break; }
                // Two device codes denote watts, and both map to the same UNIT_TYPE.w, as var and
                // var_bis do below.
                case UNIT_TYPE_DEVICE_SIDE.w_bis: { retVal = UNIT_TYPE.w; break; }
                case UNIT_TYPE_DEVICE_SIDE.var: { retVal = UNIT_TYPE.var; break; }
                case UNIT_TYPE_DEVICE_SIDE.var_bis: { retVal = UNIT_TYPE.var; break; }
                case UNIT_TYPE_DEVICE_SIDE.VA: { retVal = UNIT_TYPE.VA; break; }
                case UNIT_TYPE_DEVICE_SIDE.none: { retVal = UNIT_TYPE.none; break; }
                case UNIT_TYPE_DEVICE_SIDE.J: { retVal = UNIT_TYPE.J; break; }
                case UNIT_TYPE_DEVICE_SIDE.Pulse: { retVal = UNIT_TYPE.Pulse; break; }
                case UNIT_TYPE_DEVICE_SIDE.m3: { retVal = UNIT_TYPE.m3; break; }
                case UNIT_TYPE_DEVICE_SIDE.Nm3: { retVal = UNIT_TYPE.Nm3; break; }
                // The prefix is kept: a 2.5 kw reading maps to UNIT_TYPE.kw, and only
                // GetFactorToconvertActualUnitTypeToDefaultUnitType's factor of 1000 turns it into
                // 2500 w.
                case UNIT_TYPE_DEVICE_SIDE.kw: { retVal = UNIT_TYPE.kw; break; }
                case UNIT_TYPE_DEVICE_SIDE.kvar: { retVal = UNIT_TYPE.kvar; break; }
                case UNIT_TYPE_DEVICE_SIDE.kVA: { retVal = UNIT_TYPE.kVA; break; }
                case UNIT_TYPE_DEVICE_SIDE.kJ: { retVal = UNIT_TYPE.kJ; break; }
                case UNIT_TYPE_DEVICE_SIDE.kPulse: { retVal = UNIT_TYPE.kPulse; break; }
                // Any device code not listed above, including future additions to the enum, maps
                // to none instead of throwing.
                default: { retVal = UNIT_TYPE.none; break; }
            }

            return retVal;
        }
    }
}
