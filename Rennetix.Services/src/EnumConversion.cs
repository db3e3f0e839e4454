/*
 * Translates raw ushort codes read from a device into service-side enums, plus one mapping from
 * value encodings to display categories. Each method is a switch that starts from a fallback and
 * overwrites it for known codes, so an unknown code never throws but quietly yields that fallback,
 * which differs per method. Eight of the eleven methods are extension methods on ushort;
 * GetAnalogicalUnit, GetPulseUnit and GetTypeOfServiceValue must be called statically.
 * GetPulseUnit alone takes more than one argument, since one of its results depends on the device
 * protocol version.
 */
using Ixvetia.Framework.Extension;
using System;

namespace Rennetix.Services
{
    public static class EnumConversion
    {

        /// <summary>
        /// Codes 0 to 11 map in order to the unit members, e.g. 3 gives KW and 10 gives mbar; code
        /// 12 and every code above it give None.
        /// </summary>
        public static AnalogicalUnit GetAnalogicalUnit(ushort deviceValue)
        {
            AnalogicalUnit res;
            switch (deviceValue)
            {
                case 0:
                    res = AnalogicalUnit.A;
                    break;
                case 1:
                    res = AnalogicalUnit.V;
                    break;
                case 2:
                    res = AnalogicalUnit.W;
                    break;
                case 3:
                    res = AnalogicalUnit.KW;
                    break;
                case 4:
                    res = AnalogicalUnit.VAR;
                    break;
                case 5:
                    res = AnalogicalUnit.KVAR;
                    break;
                case 6:
                    res = AnalogicalUnit.VA;
                    break;
                case 7:
                    res = AnalogicalUnit.KVA;
                    break;
                case 8:
                    res = AnalogicalUnit.C;
                    break;
                case 9:
                    res = AnalogicalUnit.F;
                    break;
                case 10:
                    res = AnalogicalUnit.mbar;
                    break;
                case 11:
                    res = AnalogicalUnit.bar;
                    break;
                case 12:
                    // Code 12 is matched explicitly yet ends the same way as the default branch.
                    res = AnalogicalUnit.None;
                    break;
                default:
                    res = AnalogicalUnit.None;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Only 0 selects Arithmetic; Vector is set before the switch, so it stands for 1 and for
        /// every unlisted code.
        /// </summary>
        public static B30ComputeMethodPower GetComputeMethodPower(this ushort deviceValue)
        {
            B30ComputeMethodPower res = B30ComputeMethodPower.Vector;
            switch (deviceValue)
            {
                case 0:
                    res = B30ComputeMethodPower.Arithmetic;
                    break;
                case 1:
                    res = B30ComputeMethodPower.Vector;
                    break;
            }
            return res;
        }

        /// <summary>
        /// 0 gives Fundamental and 1 gives RMS; any other code keeps Fundamental.
        /// </summary>
        public static THDType GetTHDType(this ushort deviceValue)
        {
            THDType res = THDType.Fundamental;
            switch (deviceValue)
            {
                case 0:
                    res = THDType.Fundamental;
                    break;
                case 1:
                    res = THDType.RMS;
                    break;
            }
            return res;
        }

        /// <summary>
        /// 0 gives Total and 1 gives Spectrum; any other code keeps Total.
        /// </summary>
        public static THDMethod GetTHDMethod(this ushort deviceValue)
        {
            THDMethod res = THDMethod.Total;
            switch (deviceValue)
            {
                case 0:
                    res = THDMethod.Total;
                    break;
                case 1:
                    res = THDMethod.Spectrum;
                    break;
            }
            return res;

        }

        /// <summary>
        /// The code is a selector, not the rank count: 0 gives Rank40, 1 gives Rank63, and any
        /// other code also gives Rank63.
        /// </summary>
        public static B30RankNumber GetRankNumber(this ushort deviceValue)
        {
            B30RankNumber res = B30RankNumber.Rank63;
            switch (deviceValue)
            {
                case 0:
                    res = B30RankNumber.Rank40;
                    break;
                case 1:
                    res = B30RankNumber.Rank63;
                    break;
            }
            return res;
        }

        /// <summary>
        /// 0 gives IEC and 1 gives IEEE; unknown codes default to IEC.
        /// </summary>
        public static PowerFactorConvention GetPowerFactor(this ushort deviceValue)
        {
            PowerFactorConvention res = PowerFactorConvention.IEC;
            switch (deviceValue)
            {
                case 0:
                    res = PowerFactorConvention.IEC;
                    break;
                case 1:
                    res = PowerFactorConvention.IEEE;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Codes 0 to 3 pick the synchronisation source in order; code 4 or higher returns
        /// InternalRTC, the same as code 0.
        /// </summary>
        public static B30SynchroSource GetSynchroSource(this ushort deviceValue)
        {
            B30SynchroSource res = B30SynchroSource.InternalRTC;
            switch (deviceValue)
            {
                case 0:
                    res = B30SynchroSource.InternalRTC;
                    break;
                case 1:
                    res = B30SynchroSource.ExternalInput;
                    break;
                case 2:
                    res = B30SynchroSource.ExternalCOmmunication;
                    break;
                case 3:
                    res = B30SynchroSource.TopSynchroMaster;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Codes 0 to 3 select a single load, Load1 to Load4; 0xFE (254) selects SumOfAllLoad,
        /// which is also the result for any other code, e.g. 4 or 255.
        /// </summary>
        public static B30LoadLED GetLoadLED(this ushort deviceValue)
        {
            B30LoadLED res = B30LoadLED.SumOfAllLoad;
            switch (deviceValue)
            {
                case 0:
                    res = B30LoadLED.Load1;
                    break;
                case 1:
                    res = B30LoadLED.Load2;
                    break;
                case 2:
                    res = B30LoadLED.Load3;
                    break;
                case 3:
                    res = B30LoadLED.Load4;
                    break;
                case 0xFE:
                    res = B30LoadLED.SumOfAllLoad;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Codes 0 to 4 map to the five energy kinds in order; any other code returns
        /// PositiveActiveEnergy, the same as 0.
        /// </summary>
        public static B30EnergyLED GetEnergyLED(this ushort deviceValue)
        {
            B30EnergyLED res = B30EnergyLED.PositiveActiveEnergy;
            switch (deviceValue)
            {
                case 0:
                    res = B30EnergyLED.PositiveActiveEnergy;
                    break;
                case 1:
                    res = B30EnergyLED.NegativeActiveEnergy;
                    break;
                case 2:
                    res = B30EnergyLED.PositiveReactiveEnergy;
                    break;
                case 3:
                    res = B30EnergyLED.NegativeReactiveEnergy;
                    break;
                case 4:
                    res = B30EnergyLED.ApparentEnergy;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Codes are grouped by tens: the units digit picks the quantity (0 Wh, 1 varh, 2 VAh, 3
        /// m3, 4 Nm3, 5 J, 6 Imp, 7 L, 8 custom) and the tens digit the multiplier, with 0-8 plain,
        /// 10-18 kilo, 20-28 mega and 30-38 giga, e.g. 23 is Mm3. Codes ending in 9 and codes above
        /// 38 match no case and return Imp.
        /// </summary>
        public static PulseUnit GetPulseUnit(ushort deviceValue, double jbusVersion, double extendedUnitJbusVersion)
        {
            // Imp is both the fallback for unmatched codes and the value for code 6.
            PulseUnit res = PulseUnit.Imp;
            switch (deviceValue)
            {
                case 0:
                    res = PulseUnit.Wh;
                    break;
                case 1:
                    res = PulseUnit.varh;
                    break;
                case 2:
                    res = PulseUnit.VAh;
                    break;
                case 3:
                    res = PulseUnit.m3;
                    break;
                case 4:
                    res = PulseUnit.Nm3;
                    break;
                case 5:
                    res = PulseUnit.J;
                    break;
                case 6:
                    res = PulseUnit.Imp;
                    break;
                case 7:
                    res = PulseUnit.L;
                    break;
                case 8:
                    res = PulseUnit.CustomUnit;
                    break;
                case 10:
                    res = PulseUnit.kWh;
                    break;
                case 11:
                    res = PulseUnit.kvarh;
                    break;
                case 12:
                    res = PulseUnit.kVAh;
                    break;
                case 13:
                    res = PulseUnit.km3;
                    break;
                case 14:
                    res = PulseUnit.kNm3;
                    break;
                case 15:
                    res = PulseUnit.kJ;
                    break;
                case 16:
                    res = PulseUnit.kImp;
                    break;
                case 17:
                    res = PulseUnit.kL;
                    break;
                case 18:
                    res = PulseUnit.KCustomUnit;
                    break;
                case 20:
                    res = PulseUnit.MWh;
                    break;
                case 21:
                    res = PulseUnit.Mvarh;
                    break;
                case 22:
                    res = PulseUnit.MVAh;
                    break;
                case 23:
                    res = PulseUnit.Mm3;
                    break;
                case 24:
                    res = PulseUnit.MNm3;
                    break;
                case 25:
                    res = PulseUnit.MJ;
                    break;
                case 26:
                    res = PulseUnit.MImp;
                    break;
                case 27:
                    res = PulseUnit.ML;
                    break;
                case 28:
                    res = PulseUnit.MCustomUnit;
                    break;
                case 30:
                    // Only code 30 is gated on the protocol version: with jbusVersion 1.0 and
                    // extendedUnitJbusVersion 2.0 it returns None, while at 2.0 or above it
                    // returns GWh; codes 31 to 38 map without that check.
                    if (jbusVersion >= extendedUnitJbusVersion) res = PulseUnit.GWh;
                    else res = PulseUnit.None;
                    break;
                case 31:
                    res = PulseUnit.Gvarh;
                    break;
                case 32:
                    res = PulseUnit.GVAh;
                    break;
                case 33:
                    res = PulseUnit.Gm3;
                    break;
                case 34:
                    res = PulseUnit.GNm3;
                    break;
                case 35:
                    res = PulseUnit.GJ;
                    break;
                case 36:
                    res = PulseUnit.GImp;
                    break;
                case 37:
                    res = PulseUnit.GL;
                    break;
                case 38:
                    res = PulseUnit.GCustomUnit;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Classifies a register encoding by how its value is presented: hex, version, IP and
        /// string encodings become String, date and time encodings become Date, integer and float
        /// encodings become Number, and BIT becomes Bool.
        /// </summary>
        public static ServiceValueType GetTypeOfServiceValue (ValType type)
        {
            // Number is both the explicit result for the numeric encodings and the fallback for
            // any ValType not listed below.
            ServiceValueType res = ServiceValueType.Number;
            switch (type)
            {
                // Hex, version and IP encodings are grouped with the strings, so a value stored as
                // an integer, such as a U32_VER, is classed as text rather than as a number.
                case ValType.U8_HEX:
                case ValType.U16_HEX:
                case ValType.U16_VER:
                case ValType.U32_HEX:
                case ValType.U32_VER:
                case ValType.U32_IP:
                case ValType.U64_HEX:
                case ValType.STRING:
                case ValType.STRING_NORM:
                case ValType.STRING_16:
                    res = ServiceValueType.String;
                    break;
                // TIME_HEX is grouped with the date encodings, not with the hex ones above.
                case ValType.DATETIME:
                case ValType.DATETIME_MS:
                case ValType.DATETIME_3:
                case ValType.DATE_DAYWEEK:
                case ValType.TIME_HEX:
                    res = ServiceValueType.Date;
                    break;
                case ValType.U8:
                case ValType.S8:
                case ValType.U8_H:
                case ValType.S8_H:
                case ValType.U8_L:
                case ValType.S8_L:
                case ValType.U16:
                case ValType.S16:
                case ValType.U32:
                case ValType.S32:
                case ValType.U64:
                case ValType.S64:
                case ValType.F32:
                    res = ServiceValueType.Number;
                    break;
                // BIT is the only encoding classed as Bool.
                case ValType.BIT:
                    res = ServiceValueType.Bool;
                    break;

            }
            return res;
        }
    }
}
