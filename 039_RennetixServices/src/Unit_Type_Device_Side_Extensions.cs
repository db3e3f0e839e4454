/*
 * Maps a UNIT_TYPE_DEVICE_SIDE value onto UNIT_TYPE through a single extension method, so callers
 * can write side.ConvertToUnitType(). Most members map to the UNIT_TYPE member of the same name;
 * w_bis and var_bis fold onto w and var, and any other value becomes none.
 */
namespace Rennetix.Services
{
    public static class Unit_Type_Device_Side_Extensions
    {
        /// <summary>
        /// It reads only its argument, never throws, and gives a result for every input.
        /// </summary>
        public static UNIT_TYPE ConvertToUnitType(this UNIT_TYPE_DEVICE_SIDE untiTypeDeviceSide)
        {
            UNIT_TYPE result;

            switch (untiTypeDeviceSide)
            {
                case UNIT_TYPE_DEVICE_SIDE.w:
                    result = UNIT_TYPE.w;
                    break;
                // Both device-side variants of w yield the same UNIT_TYPE.w, so the result cannot
                // tell them apart.
                case UNIT_TYPE_DEVICE_SIDE.w_bis:
                    result = UNIT_TYPE.w;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.var:
                    result = UNIT_TYPE.var;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.var_bis:
                    result = UNIT_TYPE.var;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.VA:
                    result = UNIT_TYPE.VA;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.none:
                    result = UNIT_TYPE.none;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.J:
                    result = UNIT_TYPE.J;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.Pulse:
                    result = UNIT_TYPE.Pulse;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.m3:
                    result = UNIT_TYPE.m3;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.Nm3:
                    result = UNIT_TYPE.Nm3;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.kw:
                    result = UNIT_TYPE.kw;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.kvar:
                    result = UNIT_TYPE.kvar;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.kVA:
                    result = UNIT_TYPE.kVA;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.kJ:
                    result = UNIT_TYPE.kJ;
                    break;
                case UNIT_TYPE_DEVICE_SIDE.kPulse:
                    result = UNIT_TYPE.kPulse;
                    break;
                // Any value with no case above, including members added to UNIT_TYPE_DEVICE_SIDE
                // later, gives none rather than an error.
                default:
                    result = UNIT_TYPE.none;
                    break;
            }

            return result;
        }
    }
}
