/*
 * Maps a unit reported by a device to the unit its values are stored in, and supplies the
 * multiplier that converts a reading between the two. The two switches agree case by case: each
 * listed unit that RelatedDefaultUnitType moves to another unit has a factor other than 1.0, and
 * each listed unit that maps to itself gets 1.0.
 */
namespace Rennetix.Services
{
    public static class UnitTypeExtensions
    {
        /// <summary>
        /// Prefixed units such as kw, kvar, kVA, kJ and kPulse map down to their unprefixed form.
        /// The energy units wh, varh and VAh instead map up to kwh, kvarh and kVAh.
        /// </summary>
        public static UNIT_TYPE RelatedDefaultUnitType(this UNIT_TYPE untiTypeDeviceSide)
        {
            UNIT_TYPE unitTypeResult = UNIT_TYPE.none;

            switch (untiTypeDeviceSide)
            {
                case UNIT_TYPE.none:
                    unitTypeResult = UNIT_TYPE.none;
                    break;

                case UNIT_TYPE.w:
                    unitTypeResult = UNIT_TYPE.w;
                    break;

                case UNIT_TYPE.kw:
                    unitTypeResult = UNIT_TYPE.w;
                    break;

                case UNIT_TYPE.var:
                    unitTypeResult = UNIT_TYPE.var;
                    break;

                case UNIT_TYPE.kvar:
                    unitTypeResult = UNIT_TYPE.var;
                    break;

                case UNIT_TYPE.VA:
                    unitTypeResult = UNIT_TYPE.VA;
                    break;

                case UNIT_TYPE.kVA:
                    unitTypeResult = UNIT_TYPE.VA;
                    break;

                case UNIT_TYPE.wh:
                    // Unlike the power units, energy goes to the prefixed unit; varh and VAh below
                    // follow the same direction.
                    unitTypeResult = UNIT_TYPE.kwh;
                    break;

                case UNIT_TYPE.kwh:
                    unitTypeResult = UNIT_TYPE.kwh;
                    break;

                case UNIT_TYPE.varh:
                    unitTypeResult = UNIT_TYPE.kvarh;
                    break;

                case UNIT_TYPE.kvarh:
                    unitTypeResult = UNIT_TYPE.kvarh;
                    break;

                case UNIT_TYPE.VAh:
                    unitTypeResult = UNIT_TYPE.kVAh;
                    break;

                case UNIT_TYPE.kVAh:
                    unitTypeResult = UNIT_TYPE.kVAh;
                    break;

                case UNIT_TYPE.m3:
                    unitTypeResult = UNIT_TYPE.m3;
                    break;

                case UNIT_TYPE.Nm3:
                    unitTypeResult = UNIT_TYPE.Nm3;
                    break;

                case UNIT_TYPE.J:
                    unitTypeResult = UNIT_TYPE.J;
                    break;

                case UNIT_TYPE.kJ:
                    unitTypeResult = UNIT_TYPE.J;
                    break;

                case UNIT_TYPE.Pulse:
                    unitTypeResult = UNIT_TYPE.Pulse;
                    break; 

                case UNIT_TYPE.kPulse:
                    unitTypeResult = UNIT_TYPE.Pulse;
                    break;

                // Unlisted members map to none, while the factor method leaves them at 1.0, so
                // their value passes unscaled with no unit.
                default:
                    unitTypeResult = UNIT_TYPE.none;
                      break;
            }

            return unitTypeResult;
        }

        //N.B: This factor will use to convert actual value read from device.
        public static double GetFactorToconvertActualUnitTypeToDefaultUnitType(this UNIT_TYPE untiType)
        {
            // Units with no case, including those already in their target unit such as w or kwh,
            // keep this 1.0 and pass through unchanged.
            double factor = 1.0;

            switch (untiType)
            {
                case UNIT_TYPE.kw:
                    // The raw value is multiplied by the factor, so a 2.5 kw reading becomes 2500
                    // w.
                    factor = 1000;
                    break;

                case UNIT_TYPE.kvar:
                     factor = 1000;
                    break;

                case UNIT_TYPE.kVA:
                    factor = 1000;
                    break;

                case UNIT_TYPE.wh:
                    // This is the opposite direction to the power units: 1500 wh times 0.001 gives
                    // 1.5 kwh.
                    factor = 0.001;
                    break;

                case UNIT_TYPE.varh:
                    factor = 0.001;
                    break;

                case UNIT_TYPE.VAh:
                    factor = 0.001;
                    break;

                case UNIT_TYPE.kJ:
                    factor = 1000;
                    break;

                case UNIT_TYPE.kPulse:
                    // kJ and kPulse use 1000 because RelatedDefaultUnitType maps them to J and
                    // Pulse.
                    factor = 1000;
                    break;

                default:
                    factor = 1.0;
                    break;
            }

            return factor;
        }
    }
}
