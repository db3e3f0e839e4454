/*
 * Static helpers that turn raw 16-bit device codes into the program's enums, each with one switch.
 * No method throws on an unknown code. Each falls back to its own default instead: None for analog
 * units, Vector, Fundamental, Total, Rank63, InternalRTC, SumOfAllLoad, PositiveActiveEnergy and
 * Imp. GetPulseUnit also takes two JBus versions and uses them to gate one code.
 */
namespace Rennetix.Services
{
    /// <summary>
    /// Conversion methodes
    /// </summary>
    public static class EnumConversion
    {
        /// <summary>
        /// See the list below to know the possible enum matching.
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static AnalogicalUnit GetAnalogicalUnit(System.UInt16 deviceValue)
        {
            // Left unassigned here; the default branch gives it a value on every path, which the
            // compiler requires before the return.
            AnalogicalUnit analogicalUnit;

            switch (deviceValue)
            {
                // Codes 0 to 11 map to the units in order, from A through bar.
                case 0:
                    analogicalUnit = AnalogicalUnit.A;
                    break;
                case 1:
                    analogicalUnit = AnalogicalUnit.V;
                    break;
                case 2:
                    analogicalUnit = AnalogicalUnit.W;
                    break;
                case 3:
                    analogicalUnit = AnalogicalUnit.KW;
                    break;
                case 4:
                    analogicalUnit = AnalogicalUnit.VAR;
                    break;
                case 5:
                    analogicalUnit = AnalogicalUnit.KVAR;
                    break;
                case 6:
                    analogicalUnit = AnalogicalUnit.VA;
                    break;
                case 7:
                    analogicalUnit = AnalogicalUnit.KVA;
                    break;
                case 8:
                    analogicalUnit = AnalogicalUnit.C;
                    break;
                case 9:
                    analogicalUnit = AnalogicalUnit.F;
                    break;
                case 10:
                    analogicalUnit = AnalogicalUnit.mbar;
                    break;
                case 11:
                    analogicalUnit = AnalogicalUnit.bar;
                    break;
                // Code 12 and every unlisted code give None, so a result of None cannot tell an
                // explicit no-unit code from an unknown one.
                case 12:
                    analogicalUnit = AnalogicalUnit.None;
                    break;
                default:
                    analogicalUnit = AnalogicalUnit.None;
                    break;
            }

            return analogicalUnit;
        }

        /// <summary>
        /// enum matching is : Arithmetic=0 : Vector=1
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static B30ComputeMethodPower GetComputeMethodPower(System.UInt16 deviceValue)
        {
            // Starting at Vector means every code other than 0 gives Vector, e.g. 7 returns Vector
            // just like 1.
            B30ComputeMethodPower result = B30ComputeMethodPower.Vector;

            switch (deviceValue)
            {
                case 0:
                    result = B30ComputeMethodPower.Arithmetic;
                    break;
                case 1:
                    result = B30ComputeMethodPower.Vector;
                    break;
            }

            return result;
        }

        /// <summary>
        /// enum matching is : Fundamental=0 : RMS=1
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static THDType GetTHDType(System.UInt16 deviceValue)
        {
            // Only code 1 gives RMS; 0 and every other code give Fundamental.
            THDType enumValue = THDType.Fundamental;

            switch (deviceValue)
            {
                case 0:
                    enumValue = THDType.Fundamental;
                    break;
                case 1:
                    enumValue = THDType.RMS;
                    break;
            }

            return enumValue;
        }

        /// <summary>
        /// enum matching is : Total=0 : Spectrum=1
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static THDMethod GetTHDMethod(System.UInt16 deviceValue)
        {
            // Only code 1 gives Spectrum; 0 and every other code give Total.
            THDMethod enumValue = THDMethod.Total;

            switch (deviceValue)
            {
                case 0:
                    enumValue = THDMethod.Total;
                    break;
                case 1:
                    enumValue = THDMethod.Spectrum;
                    break;
            }

            return enumValue;
        }

        /// <summary>
        /// enum matching is : 40=0 : 63=1
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static B30RankNumber GetRankNumber(System.UInt16 deviceValue)
        {
            // Only code 0 selects Rank40; every other code, e.g. 2, gives Rank63.
            B30RankNumber enumValue = B30RankNumber.Rank63;

            switch(deviceValue)
            {
                case 0:
                  enumValue = B30RankNumber.Rank40;
                  break;
                case 1:
                    enumValue = B30RankNumber.Rank63;
                    break;
            }
            return enumValue;
        }

        /// <summary>
        /// enum matching is :InternalRTC=0 : ExternalInput=1 : ExternalCOmmunication=2 : TopSynchroMaster=3
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static B30SynchroSource GetSynchroSource(System.UInt16 deviceValue)
        {
            // Codes above 3 fall back to InternalRTC, the same result as code 0.
            B30SynchroSource enumValue = B30SynchroSource.InternalRTC;

            switch (deviceValue)
            {
                case 0:
                    enumValue = B30SynchroSource.InternalRTC;
                    break;
                case 1:
                    enumValue = B30SynchroSource.ExternalInput;
                    break;
                case 2:
                    enumValue = B30SynchroSource.ExternalCOmmunication;
                    break;
                case 3:
                    enumValue = B30SynchroSource.TopSynchroMaster;
                    break;
            }

            return enumValue;
        }

        /// <summary>
        /// enum matching is :Load1=0 : Load2=1 : Load3=2 : Load4=3 : SumOfAllLoad=254
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static B30LoadLED GetLoadLED(System.UInt16 deviceValue)
        {
            // Loads use codes 0 to 3 and the sum uses 254; codes 4 to 253 and 255 upward also give
            // SumOfAllLoad through this starting value.
            B30LoadLED enumValue = B30LoadLED.SumOfAllLoad;

            switch (deviceValue)
            {
                case 0:
                    enumValue = B30LoadLED.Load1;
                    break;
                case 1:
                    enumValue = B30LoadLED.Load2;
                    break;
                case 2:
                    enumValue = B30LoadLED.Load3;
                    break;
                case 3:
                    enumValue = B30LoadLED.Load4;
                    break;
                // This case gives the same result as the fallback; it spells out code 254 without
                // changing any result.
                case 254:
                    enumValue = B30LoadLED.SumOfAllLoad;
                    break;
            }

            return enumValue;
        }

        /// <summary>
        /// enum machting is : 
        /// PositiveActiveEnergy=0
        /// NegativeActiveEnergy=1
        /// PositiveReactiveEnergy=2
        /// NegativeReactiveEnergy=3
        /// ApparentEnergy=4
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static B30EnergyLED GetEnergyLED(System.UInt16 deviceValue)
        {
            // Codes above 4 give PositiveActiveEnergy, the same result as code 0.
            B30EnergyLED enumValue = B30EnergyLED.PositiveActiveEnergy;

            switch (deviceValue)
            {
                case 0:
                    enumValue = B30EnergyLED.PositiveActiveEnergy;
                    break;
                case 1:
                    enumValue = B30EnergyLED.NegativeActiveEnergy;
                    break;
                case 2:
                    enumValue = B30EnergyLED.PositiveReactiveEnergy;
                    break;
                case 3:
                    enumValue = B30EnergyLED.NegativeReactiveEnergy;
                    break;
                case 4:
                    enumValue = B30EnergyLED.ApparentEnergy;
                    break;
            }

            return enumValue;
        }
        
        /// <summary>
        /// enum matching is :
        /// Wh =0
        /// varh=1
        /// VAh=2
        /// m3=3
        /// Nm3=4
        /// J=5
        /// Imp=6
        /// L=7
        /// CustomUnit=8
        /// kWh=10
        /// kvarh=11
        /// kVAh=12
        /// km3=13
        /// kNm3=14
        /// kJ=15
        /// kImp=16
        /// kL=17
        /// KCustomUnit=18
        /// MWh=20
        /// Mvarh=21
        /// MVAh=22
        /// Mm3=23
        /// MNm3=24
        /// MJ=25
        /// MImp=26
        /// ML=27
        /// MCustomUnit=28
        /// GWh=30
        /// Gvarh=31
        /// GVAh=32
        /// Gm3=33
        /// GNm3=34
        /// GJ=35
        /// GImp=36
        /// GL=37
        /// GCustomUnit=38
        /// </summary>
        /// <param name="deviceValue"></param>
        /// <returns></returns>
        public static PulseUnit GetPulseUnit(System.UInt16 deviceValue, double jbusVersion, double extendedUnitJbusVersion)
        {
            // The Imp fallback also covers the unused codes 9, 19 and 29 and every code above 38,
            // so these read as Imp, the same as code 6.
            PulseUnit enumValue = PulseUnit.Imp;

            // Codes are grouped in tens. The tens digit picks the prefix (none, k, M, G) and the
            // units digit picks the base unit in the order Wh, varh, VAh, m3, Nm3, J, Imp, L,
            // custom. For example, 23 is M plus m3, giving Mm3.
            switch (deviceValue)
            {
                 case 0:
                    enumValue = PulseUnit.Wh;
                    break;
                case 1:
                    enumValue = PulseUnit.varh;
                    break;
                case 2:
                    enumValue = PulseUnit.VAh;
                    break;
                case 3:
                    enumValue = PulseUnit.m3;
                    break;
                case 4:
                    enumValue = PulseUnit.Nm3;
                    break;
                case 5:
                    enumValue = PulseUnit.J;
                    break;
                case 6:
                    enumValue = PulseUnit.Imp;
                    break;
                case 7:
                    enumValue = PulseUnit.L;
                    break;
                case 8:
                    enumValue = PulseUnit.CustomUnit;
                    break;
                case 10:
                    enumValue = PulseUnit.kWh;
                    break;
                case 11:
                    enumValue = PulseUnit.kvarh;
                    break;
                case 12:
                    enumValue = PulseUnit.kVAh;
                    break;
                case 13:
                    enumValue = PulseUnit.km3;
                    break;
                case 14:
                    enumValue = PulseUnit.kNm3;
                    break;
                case 15:
                    enumValue = PulseUnit.kJ;
                    break;
                case 16:
                    enumValue = PulseUnit.kImp;
                    break;
                case 17:
                    enumValue = PulseUnit.kL;
                    break;
                case 18:
                    enumValue = PulseUnit.KCustomUnit;
                    break;
                case 20:
                    enumValue = PulseUnit.MWh;
                    break;
                case 21:
                    enumValue = PulseUnit.Mvarh;
                    break;
                case 22:
                    enumValue = PulseUnit.MVAh;
                    break;
                case 23:
                    enumValue = PulseUnit.Mm3;
                    break;
                case 24:
                    enumValue = PulseUnit.MNm3;
                    break;
                case 25:
                    enumValue = PulseUnit.MJ;
                    break;
                case 26:
                    enumValue = PulseUnit.MImp;
                    break;
                case 27:
                    enumValue = PulseUnit.ML;
                    break;
                case 28:
                    enumValue = PulseUnit.MCustomUnit;
                    break;
                case 30:
                    // Only GWh is gated by version, and equal versions pass because of the >=
                    // test. With jbusVersion 2.0 and extendedUnitJbusVersion 2.1, code 30 gives
                    // None; at 2.1 or above it gives GWh. Codes 31 to 38 map the same whatever the
                    // version.
                    if (jbusVersion >= extendedUnitJbusVersion )
                    { enumValue = PulseUnit.GWh; }
                    else
                    {   enumValue = PulseUnit.None; }
                    break;
                case 31:
                    enumValue = PulseUnit.Gvarh;
                    break;
                case 32:
                    enumValue = PulseUnit.GVAh;
                    break;
                case 33:
                    enumValue = PulseUnit.Gm3;
                    break;
                case 34:
                    enumValue = PulseUnit.GNm3;
                    break;
                case 35:
                    enumValue = PulseUnit.GJ;
                    break;
                case 36:
                    enumValue = PulseUnit.GImp;
                    break;
                case 37:
                    enumValue = PulseUnit.GL;
                    break;
                case 38:
                    enumValue = PulseUnit.GCustomUnit;
                    break;
            }

            return enumValue;
        }
    }
}
