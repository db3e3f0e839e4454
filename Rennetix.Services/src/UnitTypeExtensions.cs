using Rennetix.Services;
using System;

namespace Rennetix.Services
{
    /// <summary>
    /// The two methods below must stay in step. For each unit, the factor returned by the second
    /// must convert a value into the unit returned by the first.
    /// </summary>
    public static class UnitTypeExtensions
    {
        /// <summary>
        /// This method returns all units which have factor equals to "1" and all units which have impact on data representation
        /// e.g :
        //  If Current Unit type == kw then related default unit type == w
        //  Else if Current Unit type == wh then related default unit type == kwh
        //  Else Current Unit type == Default Unit Type
        /// </summary>
        /// <param name="untiTypeDeviceSide"></param>
        /// <returns>related default Unit type to the passed one</returns>
        public static UNIT_TYPE RelatedDefaultUnitType(this UNIT_TYPE untiTypeDeviceSide)
        {
            // Power and energy move in opposite directions: kilo power units go down to the base
            // unit, while base energy units go up to the kilo unit.
            UNIT_TYPE retVal = UNIT_TYPE.none;

            switch (untiTypeDeviceSide)
            {

                case UNIT_TYPE.none: { retVal = UNIT_TYPE.none; break; }
                case UNIT_TYPE.w: { retVal = UNIT_TYPE.w; break; }
                case UNIT_TYPE.kw: { retVal = UNIT_TYPE.w; break; }
                case UNIT_TYPE.var: { retVal = UNIT_TYPE.var; break; }
                case UNIT_TYPE.kvar: { retVal = UNIT_TYPE.var; break; }
                case UNIT_TYPE.VA: { retVal = UNIT_TYPE.VA; break; }
                case UNIT_TYPE.kVA: { retVal = UNIT_TYPE.VA; break; }
                // The conversion target for energy is the kilo unit, not the base unit, so wh
                // pairs with a factor of 0.001 rather than 1000.
                case UNIT_TYPE.wh: { retVal = UNIT_TYPE.kwh; break; }
                case UNIT_TYPE.kwh: { retVal = UNIT_TYPE.kwh; break; }
                case UNIT_TYPE.varh: { retVal = UNIT_TYPE.kvarh; break; }
                case UNIT_TYPE.kvarh: { retVal = UNIT_TYPE.kvarh; break; }
                case UNIT_TYPE.VAh: { retVal = UNIT_TYPE.kVAh; break; }
                case UNIT_TYPE.kVAh: { retVal = UNIT_TYPE.kVAh; break; }
                case UNIT_TYPE.m3: { retVal = UNIT_TYPE.m3; break; }
                case UNIT_TYPE.Nm3: { retVal = UNIT_TYPE.Nm3; break; }
                case UNIT_TYPE.J: { retVal = UNIT_TYPE.J; break; }
                case UNIT_TYPE.kJ: { retVal = UNIT_TYPE.J; break; }
                case UNIT_TYPE.Pulse: { retVal = UNIT_TYPE.Pulse; break; }
                case UNIT_TYPE.kPulse: { retVal = UNIT_TYPE.Pulse; break; }
                default: { retVal = UNIT_TYPE.none; break; }
            }

            return retVal;
        }

        /// <summary>
        /// This method returns all Factor needed to convert the current unit type to default unit type 
        /// If Current Unit type == kw then factor == 1000
        /// Else if Current Unit type == wh then factor == 1 / 1000
        /// Else Current Unit type == Default Unit Type ==> factor == 1
        /// </summary>
        /// <param name="untiType"></param>
        /// <returns>factor to convert the passed Unit type to its related default Unit type</returns>
        public static double GetFactorToconvertActualUnitTypeToDefaultUnitType(this UNIT_TYPE untiType)
        {
            // Units with no case here are already in their default unit, so the value is
            // multiplied by 1.
            double retVal = 1;// by default

            switch (untiType)
            {
                // A value is multiplied by this factor to reach the default unit. For example, 2.5
                // kw × 1000 gives 2500 w.
                case UNIT_TYPE.kw: { retVal = 1000; break; }
                case UNIT_TYPE.kvar: { retVal = 1000; break; }
                case UNIT_TYPE.kVA: { retVal = 1000; break; }
                // For example, 1500 wh × 0.001 gives 1.5 kwh, which matches RelatedDefaultUnitType
                // mapping wh to kwh.
                case UNIT_TYPE.wh: { retVal = 0.001; break; }
                case UNIT_TYPE.varh: { retVal = 0.001; break; }
                case UNIT_TYPE.VAh: { retVal = 0.001; break; }
                // kJ and kPulse convert down to J and Pulse, in line with the power units rather
                // than the energy units.
                case UNIT_TYPE.kJ: { retVal = 1000; break; }
                case UNIT_TYPE.kPulse: { retVal = 1000; break; }
                default: { retVal = 1; break; }
            }

            return retVal;
        }
    }
}
