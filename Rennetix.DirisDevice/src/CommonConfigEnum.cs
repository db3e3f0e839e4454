/*
 * Converts between the raw 16-bit register values of device settings and the typed enums the rest
 * of the program uses, covering analog and alarm output allocation, serial link settings, network
 * type, current transformer ratings, pulse outputs, relay state, hour counters, time zones, tariff
 * source and SNMP settings. Each reader switches on the register number and each writer switches
 * on the enum, so most settings come as a read/write pair whose tables must stay mirror images
 * when a case is added to either side. No method throws: a value that no case matches falls back
 * to a fixed default chosen per method, so a bad register reads as a plausible setting rather than
 * an error. Some enums are shared by several tables with different numberings, such as two
 * baud-rate tables or several per-model pulse maps, so the caller must pick the method that
 * matches the device. The class holds no fields, so its methods can be called in any order.
 */
namespace Rennetix.DirisDevice
{
    using System.IO.Ports;
    using Rennetix.Services;
    /// <summary>
    /// Readers take a ushort (or, for time zones, an int) and return an enum, and writers take the
    /// enum and return the register number. Some writers are named Set... and the rest
    /// Get...Value... or GetValueFrom...; the regions below group them only loosely.
    /// </summary>
    public static class CommonConfigEnum
    {
        #region Get enum à partir de la valeure du REG
      

        /// <summary>
        /// Méthode permettant de définir la valeur (enum) d'une sortie analogique à partir du chiffre donner en registre.
        /// </summary>
        public static OutputAllocationType GetAnalogicOutputAllocationFromValue(ushort regValue)
        {

            // Starts at None, but every path through the switch below overwrites it, including the
            // default branch, so this reader never returns None and an analog output always maps
            // to some measured quantity.
            OutputAllocationType ot = OutputAllocationType.None;
            // Register values 0 to 25 map one to one, in order, onto the analog members: three
            // totals, then active, apparent and reactive for each phase, then voltages, currents
            // and harmonic entries. GetValueFromAnalogicOutputAllocation holds the inverse table,
            // so a case added here needs its mirror there. GetSuitableOutputAllocationType reads
            // the same OutputAllocationType enum with a different numbering, so register 3 reads
            // as AnalogicalPowerPhase1Active here but as PulseApparentEnergy there.
            switch (regValue)
            {
                    

                case 0:
                    ot = OutputAllocationType.AnalogicalPowerTotalActive;
                    break;
                case 1:
                    ot = OutputAllocationType.AnalogicalPowerTotalApparent;
                    break;
                case 2:
                    ot = OutputAllocationType.AnalogicalPowerTotalReactive;
                    break;
                case 3:
                    ot = OutputAllocationType.AnalogicalPowerPhase1Active;
                    break;
                case 4:
                    ot = OutputAllocationType.AnalogicalPowerPhase1Apparent;
                    break;
                case 5:
                    ot = OutputAllocationType.AnalogicalPowerPhase1Reactive;
                    break;
                case 6:
                    ot = OutputAllocationType.AnalogicalPowerPhase2Active;
                    break;
                case 7:
                    ot = OutputAllocationType.AnalogicalPowerPhase2Apparent;
                    break;
                case 8:
                    ot = OutputAllocationType.AnalogicalPowerPhase2Reactive;
                    break;
                case 9:
                    ot = OutputAllocationType.AnalogicalPowerPhase3Active;
                    break;
                case 10:
                    ot = OutputAllocationType.AnalogicalPowerPhase3Apparent;
                    break;
                case 11:
                    ot = OutputAllocationType.AnalogicalPowerPhase3Reactive;
                    break;
                case 12:
                    ot = OutputAllocationType.AnalogicalVoltageV12;
                    break;
                case 13:
                    ot = OutputAllocationType.AnalogicalVoltageV23;
                    break;
                case 14:
                    ot = OutputAllocationType.AnalogicalVoltageV31;
                    break;
                case 15:
                    ot = OutputAllocationType.AnalogicalVoltageUN1;
                    break;
                case 16:
                    ot = OutputAllocationType.AnalogicalVoltageUN2;
                    break;
                case 17:
                    ot = OutputAllocationType.AnalogicalVoltageUN3;
                    break;
                case 18:
                    ot = OutputAllocationType.AnalogicalCurrentI1;
                    break;
                case 19:
                    ot = OutputAllocationType.AnalogicalCurrentI2;
                    break;
                case 20:
                    ot = OutputAllocationType.AnalogicalCurrentI3;
                    break;
                case 21:
                    ot = OutputAllocationType.AnalogicalCurrentIN;
                    break;
                case 22:
                    ot = OutputAllocationType.AnalogicalHarmonicUthdTotalIn1;
                    break;
                case 23:
                    ot = OutputAllocationType.AnalogicalHarmonicUthdTotalIn2;
                    break;
                case 24:
                    ot = OutputAllocationType.AnalogicalHarmonicUthdTotalIn3;
                    break;
                case 25:
                    ot = OutputAllocationType.AnalogicalHarmonicItduThdIn1;
                    break;
                // Anything above 25 reads as AnalogicalPowerTotalActive, the same result as
                // register 0, so after conversion an out-of-range register such as 40 cannot be
                // told apart from a real 0.
                default:
                    ot = OutputAllocationType.AnalogicalPowerTotalActive;
                    break;
            }

            return ot;
        }

        /// <summary>
        /// Reads the analog output type register: 0, 1 and 2 give Intensity, Voltage and
        /// CurrentOutput, and GetAnalogicalTypefromEnum writes the same numbers back, so these
        /// three round-trip unchanged.
        /// </summary>
        public static AnalogicalOutputType GetAnalogicalTypeFromValue(ushort regval)
        {
            // Seeded with the enum's zero value, which the switch always replaces, because its
            // default branch also assigns.
            AnalogicalOutputType ao = 0;
            switch (regval)
            {
                case 0:
                    ao = AnalogicalOutputType.Intensity;
                    break;
                case 1:
                    ao = AnalogicalOutputType.Voltage;
                    break;
                case 2:
                    ao = AnalogicalOutputType.CurrentOutput;
                    break;
                // Any register above 2 falls back to Intensity, the same as register 0, so
                // register 7 reads as Intensity.
                default:
                    ao = AnalogicalOutputType.Intensity;
                    break;
            }
            return ao;
        }

        /// <summary>
        /// Reads the unit register that goes with an analog output: 0 None, 1 Ko, 2 Mo.
        /// GetUnitFromEnum is its inverse, and GetSuitableUnitThresholdOutputAlarm gives the same
        /// mapping for alarm outputs.
        /// </summary>
        public static UnitThreshold GetAnalogicalWeightFormValue(ushort regval)
        {
            UnitThreshold unit = 0;
            switch (regval)
            {
                case 0:
                    unit = UnitThreshold.None;
                    break;
                case 1:
                    unit = UnitThreshold.Ko;
                    break;
                case 2:
                    unit = UnitThreshold.Mo;
                    break;
                // Values above 2 fall back to None, matching register 0.
                default:
                    unit= UnitThreshold.None;
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un baudrate à partir du chiffre donner en registre.
        /// </summary>
        public static BaudRate GetBaudRate(ushort regVal)
        {
            // Defaults to 38400 bps, which equals register 5. The switch has no default, so
            // registers 8 and above keep it. GetSuitableBaudRateValueforEnum uses 5 as its own
            // fallback, so an unknown rate in either direction settles on 38400 bps.
            Services.BaudRate baudRate = Services.BaudRate._38400bps;
            // Register values 0 to 7 index the rates in ascending order, from 1200 to 115200 bps.
            // GetBaudRateDxx numbers the same enum differently, with 0 meaning 9600 bps, so
            // register 3 reads as 9600 bps here and as 57600 bps there; call the one that matches
            // the device.
            switch (regVal)
            {
                case 0:
                    baudRate = Services.BaudRate._1200bps;
                    break;
                case 1:
                    baudRate = Services.BaudRate._2400bps;
                    break;
                case 2:
                    baudRate = Services.BaudRate._4800bps;
                    break;
                case 3:
                    baudRate = Services.BaudRate._9600bps;
                    break;
                case 4:
                    baudRate = Services.BaudRate._19200bps;
                    break;
                case 5:
                    baudRate = Services.BaudRate._38400bps;
                    break;
                case 6:
                    baudRate = Services.BaudRate._57600bps;
                    break;
                case 7:
                    baudRate = Services.BaudRate._115200bps;
                    break;

            }
            return baudRate;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un Parity à partir du chiffre donner en registre.
        /// </summary>
        public static Parity GetParity(ushort regVal)
        {
            // Parity comes from System.IO.Ports. This reader only ever produces None, Odd and
            // Even, and registers above 2 stay None.
            Parity parity = Parity.None;
            // The numbers 0, 1 and 2 match GetSuitableParityValueforEnum, so these three settings
            // round-trip unchanged.
            switch (regVal)
            {
                case 0:
                    parity = Parity.None;
                    break;
                case 1:
                    parity = Parity.Odd;
                    break;
                case 2:
                    parity = Parity.Even;
                    break;
            }
            return parity;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un StopBit à partir du chiffre donner en registre.
        /// </summary>
        public static StopBits GetStopBit(ushort regVal)
        {
            // Registers other than 1 and 2, including 0, read as one stop bit.
            StopBits stopbit = StopBits.One;
            // This reader takes the stop-bit count itself: 1 gives One and 2 gives Two.
            // GetSuitableStopBitValueforEnum writes the zero-based numbering that GetNMStopBit
            // reads, so the numbers that writer produces are decoded by GetNMStopBit, not by this
            // method.
            switch (regVal)
            {
                case 1:
                    stopbit = StopBits.One;
                    break;
                case 2:
                    stopbit = StopBits.Two;
                    break;
            }
            return stopbit;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un StopBit à partir du chiffre donner en registre.
        /// </summary>
        public static StopBits GetNMStopBit(ushort regVal)
        {
            // Same result type as GetStopBit but with zero-based numbering: 0 is One and 1 is Two.
            // Any other register, including 2, reads as One.
            StopBits stopbit = StopBits.One;
            switch (regVal)
            {
                case 0:
                    stopbit = StopBits.One;
                    break;
                case 1:
                    stopbit = StopBits.Two;
                    break;
            }
            return stopbit;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un réseau à partir de la valeur du registre correspondant
        /// </summary>
        public static Services.NetworkType GetNetworkType(ushort regVal)
        {
            // Starts at WYE_380V, and the default branch assigns the same value, so any register
            // above 5 reads exactly as register 0 does.
            NetworkType network = NetworkType.WYE_380V;
            // Values 0 to 5 pick the network layouts in the listed order: three WYE variants, two
            // DELTA variants, then Single_Phase.
            switch (regVal)
            {
                case 0:
                    network = NetworkType.WYE_380V;
                    break;
                case 1:
                    network = NetworkType.WYE3_500V;
                    break;
                case 2:
                    network = NetworkType.WYE4_380V;
                    break;
                case 3:
                    network = NetworkType.DELTA_220V;
                    break;
                case 4:
                    network = NetworkType.DELTA_380V;
                    break;
                case 5:
                    network = NetworkType.Single_Phase;
                    break;
                default:
                    network = NetworkType.WYE_380V;
                    break;
            }
            return network;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un Parity à partir du chiffre donner en registre.
        /// </summary>
        public static CTSecondary GetCTSecondary(ushort regVal)
        {
            // The register holds the secondary current in amps, so 1 gives _1A and 5 gives _5A.
            // Every other value, 0 included, reads as _1A through the default; register 2
            // therefore reads as _1A.
            Services.CTSecondary ctSecondaire = CTSecondary._1A;
            switch (regVal)
            {
                case 1:
                    ctSecondaire = CTSecondary._1A;
                    break;
                case 5:
                    ctSecondaire = CTSecondary._5A;
                    break;
                default:
                    ctSecondaire = CTSecondary._1A;
                    break;
            }
            return ctSecondaire;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un CTPrimary (enum) à partir de la valeur de son registre correspondant.
        /// </summary>
        public static Services.CountisE43CTPrimary GetCTPrimaryFromValue(ushort regValue)
        {
            // Defaults to _10A, the smallest listed rating. The switch has no default, so an
            // unlisted register such as 0 or 20 keeps it.
            Services.CountisE43CTPrimary ctPrimary = Services.CountisE43CTPrimary._10A;
            // The register holds the primary rating in amps, so each case is the number in its
            // enum name; for example 1250 gives _1250A. Only the listed ratings from 10 to 2500
            // are recognised, and values in between are not rounded to the nearest rating: 1100
            // reads as _10A.
            switch (regValue)
            {
                case 10:
                    ctPrimary = Services.CountisE43CTPrimary._10A;
                    break;
                case 25:
                    ctPrimary = Services.CountisE43CTPrimary._25A;
                    break;
                case 30:
                    ctPrimary = Services.CountisE43CTPrimary._30A;
                    break;
                case 40:
                    ctPrimary = Services.CountisE43CTPrimary._40A;
                    break;
                case 50:
                    ctPrimary = Services.CountisE43CTPrimary._50A;
                    break;
                case 60:
                    ctPrimary = Services.CountisE43CTPrimary._60A;
                    break;
                case 75:
                    ctPrimary = Services.CountisE43CTPrimary._75A;
                    break;
                case 100:
                    ctPrimary = Services.CountisE43CTPrimary._100A;
                    break;
                case 125:
                    ctPrimary = Services.CountisE43CTPrimary._125A;
                    break;
                case 150:
                    ctPrimary = Services.CountisE43CTPrimary._150A;
                    break;
                case 160:
                    ctPrimary = Services.CountisE43CTPrimary._160A;
                    break;
                case 200:
                    ctPrimary = Services.CountisE43CTPrimary._200A;
                    break;
                case 250:
                    ctPrimary = Services.CountisE43CTPrimary._250A;
                    break;
                case 300:
                    ctPrimary = Services.CountisE43CTPrimary._300A;
                    break;
                case 400:
                    ctPrimary = Services.CountisE43CTPrimary._400A;
                    break;
                case 500:
                    ctPrimary = Services.CountisE43CTPrimary._500A;
                    break;
                case 600:
                    ctPrimary = Services.CountisE43CTPrimary._600A;
                    break;
                case 700:
                    ctPrimary = Services.CountisE43CTPrimary._700A;
                    break;
                case 750:
                    ctPrimary = Services.CountisE43CTPrimary._750A;
                    break;
                case 800:
                    ctPrimary = Services.CountisE43CTPrimary._800A;
                    break;
                case 1000:
                    ctPrimary = Services.CountisE43CTPrimary._1000A;
                    break;
                case 1200:
                    ctPrimary = Services.CountisE43CTPrimary._1200A;
                    break;
                case 1250:
                    ctPrimary = Services.CountisE43CTPrimary._1250A;
                    break;
                case 1500:
                    ctPrimary = Services.CountisE43CTPrimary._1500A;
                    break;
                case 1600:
                    ctPrimary = Services.CountisE43CTPrimary._1600A;
                    break;
                case 2000:
                    ctPrimary = Services.CountisE43CTPrimary._2000A;
                    break;
                case 2500:
                    ctPrimary = Services.CountisE43CTPrimary._2500A;
                    break;
               
            }
            return ctPrimary;

        }
        #endregion


        #region Get registre à partir de la valeur de l'enum
        /// <summary>
        /// Méthode permettant de définir la valeur de l'output allocation à partir de valeur dans l'enum correspondante
        /// </summary>
        public static ushort GetValueFromAnalogicOutputAllocation(OutputAllocationType outputAllocationType)
        {
            // Inverse of GetAnalogicOutputAllocationFromValue: each analog member is written as
            // its register number, 0 to 25.
            ushort value = 0;
            switch (outputAllocationType)
            {
                case OutputAllocationType.AnalogicalPowerTotalActive:
                    value = 0;
                    break;
                case OutputAllocationType.AnalogicalPowerTotalApparent:
                    value = 1;
                    break;
                case OutputAllocationType.AnalogicalPowerTotalReactive:
                    value = 2;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase1Active:
                    value = 3;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase1Apparent:
                    value = 4;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase1Reactive:
                    value = 5;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase2Active:
                    value = 6;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase2Apparent:
                    value = 7;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase2Reactive:
                    value = 8;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase3Active:
                    value = 9;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase3Apparent:
                    value = 10;
                    break;
                case OutputAllocationType.AnalogicalPowerPhase3Reactive:
                    value = 11;
                    break;
                case OutputAllocationType.AnalogicalVoltageV12:
                    value = 12;
                    break;
                case OutputAllocationType.AnalogicalVoltageV23:
                    value = 13;
                    break;
                case OutputAllocationType.AnalogicalVoltageV31:
                    value = 14;
                    break;
                case OutputAllocationType.AnalogicalVoltageUN1:
                    value = 15;
                    break;
                case OutputAllocationType.AnalogicalVoltageUN2:
                    value = 16;
                    break;
                case OutputAllocationType.AnalogicalVoltageUN3:
                    value = 17;
                    break;
                case OutputAllocationType.AnalogicalCurrentI1:
                    value = 18;
                    break;
                case OutputAllocationType.AnalogicalCurrentI2:
                    value = 19;
                    break;
                case OutputAllocationType.AnalogicalCurrentI3:
                    value = 20;
                    break;
                case OutputAllocationType.AnalogicalCurrentIN:
                    value = 21;
                    break;
                case OutputAllocationType.AnalogicalHarmonicUthdTotalIn1:
                    value = 22;
                    break;
                case OutputAllocationType.AnalogicalHarmonicUthdTotalIn2:
                    value = 23;
                    break;
                case OutputAllocationType.AnalogicalHarmonicUthdTotalIn3:
                    value = 24;
                    break;
                case OutputAllocationType.AnalogicalHarmonicItduThdIn1:
                    value = 25;
                    break;
                // Non-analog members such as None or the pulse and alarm allocations give 0, which
                // the reader turns back into AnalogicalPowerTotalActive. Writing PulseActiveEnergy
                // through this method therefore stores the total active power allocation.
                default:
                    value = 0;
                    break;
            }
            
            return value;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur du type de la sortie analogique à partir de l'enum correspondante
        /// </summary>
        public static ushort GetAnalogicalTypefromEnum(AnalogicalOutputType analogicalOutputType)
        {
            // Writes Intensity, Voltage and CurrentOutput as 0, 1 and 2, the numbers
            // GetAnalogicalTypeFromValue reads.
            ushort return_value = 0;
            switch (analogicalOutputType)
            {
                case AnalogicalOutputType.Intensity:
                    return_value = 0;
                    break;
                case AnalogicalOutputType.Voltage:
                    return_value = 1;
                    break;
                case AnalogicalOutputType.CurrentOutput:
                    return_value = 2;
                    break;
                // Any other enum value is written as 0 and so reads back as Intensity.
                default:
                    return_value = 0;
                    break;
            }
            return return_value;
        }

        /// <summary>
        /// Writer for the unit register: None, Ko and Mo become 0, 1 and 2, which
        /// GetAnalogicalWeightFormValue reads back. Its cases match
        /// GetSuitableUnitValueOutputAlarm, so the two return the same number for every input.
        /// </summary>
        public static ushort GetUnitFromEnum(UnitThreshold unitThreshold)
        {
            ushort return_value = 0;
            switch (unitThreshold)
            {
                case UnitThreshold.None:
                    return_value = 0;
                    break;
                case UnitThreshold.Ko:
                    return_value = 1;
                    break;
                case UnitThreshold.Mo:
                    return_value = 2;
                    break;
                default:
                    return_value = 0;
                    break;
            }
            return return_value;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur du Parity à partir de l'enum correspondante
        /// </summary>
        public static ushort GetSuitableParityValueforEnum(Parity parity)
        {
            // Starts at 0, so Mark, Space and any other Parity value fall through to the same
            // number as None.
            ushort value = 0;
            switch (parity)
            {
                case Parity.None :
                    value = 0;
                    break;
                case Parity.Odd:
                    value = 1;
                    break;
                case Parity.Even :
                    value = 2;
                    break;
               
            }
            return value;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur du StopBit à partir de l'enum correspondante
        /// </summary>
        public static ushort GetSuitableStopBitValueforEnum(StopBits stopBits)
        {
            // One is written as 0 and Two as 1. None, OnePointFive and any other value also give
            // 0. These are the numbers GetNMStopBit decodes.
            ushort value = 0;
            switch (stopBits)
            {
                case StopBits.One:
                    value = 0;
                    break;
                case StopBits.Two:
                    value = 1;
                    break;

            }
            return value;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur du BaudRate à partir de l'enum correspondante
        /// </summary>
        public static ushort GetSuitableBaudRateValueforEnum(Services.BaudRate baudRate)
        {
            // Starts at 5, the index of 38400 bps, so a BaudRate value not covered below is
            // written as 38400 bps.
            ushort value = 5;
            // Indices 0 to 7 match GetBaudRate case for case; for example _9600bps writes 3, and
            // GetBaudRate(3) returns _9600bps. Use GetSuitableBaudRateValueforEnumDxx for devices
            // that are read with GetBaudRateDxx.
            switch (baudRate)
            {
                case Services.BaudRate._1200bps:
                    value = 0;
                    break;
                case Services.BaudRate._2400bps:
                    value = 1;
                    break;
                case Services.BaudRate._4800bps:
                    value = 2;
                    break;
                case Services.BaudRate._9600bps:
                    value = 3;
                    break;
                case Services.BaudRate._19200bps:
                    value = 4;
                    break;
                case Services.BaudRate._38400bps:
                    value = 5;
                    break;
                case Services.BaudRate._57600bps:
                    value = 6;
                    break;
                case Services.BaudRate._115200bps:
                    value = 7;
                    break;
              
            }
            return value;
        }
        #endregion

        #region outputAlarm

        /// <summary>
        /// Reader for outputs that carry pulses or alarms. It reuses OutputAllocationType with its
        /// own numbering: 0 is None, 1 to 15 are the pulse entries (three energy totals, then
        /// active, reactive and apparent for tariffs 1 to 4), and 16 to 25 are the high-power
        /// alarms. GetOutputAllocationSuitableValue holds the inverse.
        /// </summary>
        public static OutputAllocationType GetSuitableOutputAllocationType(ushort regVal)
        {
            // The switch has no default, so registers above 25 keep None and look like an
            // unallocated output.
            OutputAllocationType outputAllocation = OutputAllocationType.None;
            switch (regVal)
            {
                case 0:
                    outputAllocation = OutputAllocationType.None;
                    break;
                case 1:
                    outputAllocation = OutputAllocationType.PulseActiveEnergy;
                    break;
                case 2:
                    outputAllocation = OutputAllocationType.PulseReactiveEnergy;
                    break;
                case 3:
                    outputAllocation = OutputAllocationType.PulseApparentEnergy;
                    break;
                case 4:
                    outputAllocation = OutputAllocationType.PulseActiveTariff1;
                    break;
                case 5:
                    outputAllocation = OutputAllocationType.PulseReactiveTariff1;
                    break;
                case 6:
                    outputAllocation = OutputAllocationType.PulseApparentTariff1;
                    break;
                case 7:
                    outputAllocation = OutputAllocationType.PulseActiveTariff2;
                    break;
                case 8:
                    outputAllocation = OutputAllocationType.PulseReactiveTariff2;
                    break;
                case 9:
                    outputAllocation = OutputAllocationType.PulseApparentTariff2;
                    break;
                case 10:
                    outputAllocation = OutputAllocationType.PulseActiveTariff3;
                    break;
                case 11:
                    outputAllocation = OutputAllocationType.PulseReactiveTariff3;
                    break;
                case 12:
                    outputAllocation = OutputAllocationType.PulseApparentTariff3;
                    break;
                case 13:
                    outputAllocation = OutputAllocationType.PulseActiveTariff4;
                    break;
                case 14:
                    outputAllocation = OutputAllocationType.PulseReactiveTariff4;
                    break;
                case 15:
                    outputAllocation = OutputAllocationType.PulseApparentTariff4;
                    break;
                case 16:
                    outputAllocation = OutputAllocationType.AlarmTotalActivePowerHigh;
                    break;
                case 17:
                    outputAllocation = OutputAllocationType.AlarmTotalReactivePowerHigh;
                    break;
                case 18:
                    outputAllocation = OutputAllocationType.AlarmTotalApparentPowerHigh;
                    break;
                case 19:
                    outputAllocation = OutputAllocationType.AlarmPhase1ActivePowerHigh;
                    break;
                case 20:
                    outputAllocation = OutputAllocationType.AlarmPhase1ReactivePowerHigh;
                    break;
                case 21:
                    outputAllocation = OutputAllocationType.AlarmPhase1ApparentPowerHigh;
                    break;
                case 22:
                    outputAllocation = OutputAllocationType.AlarmPhase2ActivePowerHigh;
                    break;
                case 23:
                    outputAllocation = OutputAllocationType.AlarmPhase2ReactivePowerHigh;
                    break;
                case 24:
                    outputAllocation = OutputAllocationType.AlarmPhase2ApparentPowerHigh;
                    break;
                case 25:
                    outputAllocation = OutputAllocationType.AlarmPhase3ActivePowerHigh;
                    break;
            }

            return outputAllocation;
        }


        /// <summary>
        /// Same mapping as GetAnalogicalWeightFormValue, written without a default. Values above 2
        /// keep the initial None, so the two readers agree for every register.
        /// </summary>
        public static Services.UnitThreshold GetSuitableUnitThresholdOutputAlarm(ushort regVal)
        {
            UnitThreshold unit = UnitThreshold.None;
            switch (regVal)
            {
                case 0:
                    unit = UnitThreshold.None;
                    break;
                case 1:
                    unit = UnitThreshold.Ko;
                    break;
                case 2:
                    unit = UnitThreshold.Mo;
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Only register 1 gives Normally_On; 0 and every other value give the enum's zero value.
        /// GetSuitableRelayStatusValueOutputAlarm writes Normally_On as 1 and everything else as 0,
        /// which keeps the pair consistent.
        /// </summary>
        public static RelayState GetSuitableRelayStateOutputAlarm(ushort regVal)
        {
            // (RelayState)0 is the enum's zero value; which member that is depends on the
            // RelayState declaration.
            RelayState state = (RelayState)0;
            if (regVal == 1)
            {
                state = RelayState.Normally_On;
            }

            return state;
        }

        /// <summary>
        /// Inverse of GetSuitableOutputAllocationType: None is written as 0, the pulse entries as 1
        /// to 15 and the alarms as 16 to 25.
        /// </summary>
        public static ushort GetOutputAllocationSuitableValue(OutputAllocationType outputAllocation)
        {
            ushort regVal = 0;

            // An analog allocation such as AnalogicalCurrentI1 matches no case, is written as 0
            // and reads back as None. Analog outputs are converted with
            // GetValueFromAnalogicOutputAllocation instead.
            switch (outputAllocation)
            {
                case OutputAllocationType.None :
                    regVal = 0;
                    break;
                case OutputAllocationType.PulseActiveEnergy:
                    regVal = 1;
                    break;
                case OutputAllocationType.PulseReactiveEnergy:
                    regVal = 2;
                    break;
                case OutputAllocationType.PulseApparentEnergy:
                    regVal = 3;
                    break;
                case OutputAllocationType.PulseActiveTariff1:
                    regVal = 4;
                    break;
                case OutputAllocationType.PulseReactiveTariff1:
                    regVal = 5;
                    break;
                case OutputAllocationType.PulseApparentTariff1:
                    regVal = 6;
                    break;
                case OutputAllocationType.PulseActiveTariff2:
                    regVal = 7;
                    break;
                case OutputAllocationType.PulseReactiveTariff2:
                    regVal = 8;
                    break;
                case OutputAllocationType.PulseApparentTariff2:
                    regVal = 9;
                    break;
                case OutputAllocationType.PulseActiveTariff3:
                    regVal = 10;
                    break;
                case OutputAllocationType.PulseReactiveTariff3:
                    regVal = 11;
                    break;
                case OutputAllocationType.PulseApparentTariff3:
                    regVal = 12;
                    break;
                case OutputAllocationType.PulseActiveTariff4:
                    regVal = 13;
                    break;
                case OutputAllocationType.PulseReactiveTariff4:
                    regVal = 14;
                    break;
                case OutputAllocationType.PulseApparentTariff4:
                    regVal = 15;
                    break;
                case OutputAllocationType.AlarmTotalActivePowerHigh:
                    regVal = 16;
                    break;
                case OutputAllocationType.AlarmTotalReactivePowerHigh:
                    regVal = 17;
                    break;
                case OutputAllocationType.AlarmTotalApparentPowerHigh:
                    regVal = 18;
                    break;
                case OutputAllocationType.AlarmPhase1ActivePowerHigh:
                    regVal = 19;
                    break;
                case OutputAllocationType.AlarmPhase1ReactivePowerHigh:
                    regVal = 20;
                    break;
                case OutputAllocationType.AlarmPhase1ApparentPowerHigh:
                    regVal = 21;
                    break;
                case OutputAllocationType.AlarmPhase2ActivePowerHigh:
                    regVal = 22;
                    break;
                case OutputAllocationType.AlarmPhase2ReactivePowerHigh:
                    regVal = 23;
                    break;
                case OutputAllocationType.AlarmPhase2ApparentPowerHigh:
                    regVal = 24;
                    break;
                case OutputAllocationType.AlarmPhase3ActivePowerHigh:
                    regVal = 25;
                    break;
                    
            }
            return regVal;
        }

        /// <summary>
        /// Writes None, Ko and Mo as 0, 1 and 2 for alarm outputs; any other value keeps the 0 from
        /// the initialiser.
        /// </summary>
        public static ushort GetSuitableUnitValueOutputAlarm(UnitThreshold unit)
        {
            ushort regVal = (ushort)0;
            switch (unit)
            {
                case UnitThreshold.None :
                    regVal = (ushort)0;
                    break;
                case UnitThreshold.Ko :
                    regVal = (ushort)1;
                    break;
                case UnitThreshold.Mo:
                    regVal = (ushort)2;
                    break;
            }

            return regVal;

        }

        /// <summary>
        /// Two-state encoding: Normally_On is written as 1 and every other RelayState as 0.
        /// GetValueFromRelayState writes the raw enum numbers 0 and 1 instead, so the two writers
        /// agree only when Normally_On has the numeric value 1.
        /// </summary>
        public static ushort GetSuitableRelayStatusValueOutputAlarm(RelayState relayState)
        {
            ushort regVal = (ushort)0;
            if (relayState == RelayState.Normally_On)
                regVal = 1;
            else
                regVal = 0;

            return regVal;
        }
        #endregion

        /// <summary>
        /// Méthode permettant de définir la valeur d'un PulseOutputDuration à partir de la valeur du registre correspondant.
        /// </summary>
        public static PulseOutputDuration GetPulseOutputDurationFromValue(ushort regValue)
        {
           
                // Register values 2 to 9 map to enum values 1 to 8, one less than the register.
                // Registers 0 and 1 and anything above 9 give enum value 0. For example, register
                // 5 gives (PulseOutputDuration)4 and register 12 gives 0.
                Services.PulseOutputDuration duration = (Services.PulseOutputDuration)0;
                switch (regValue)
                {
                    case 2:
                        duration = (Services.PulseOutputDuration)1;
                        break;
                    case 3:
                        duration = (Services.PulseOutputDuration)2;
                        break;
                    case 4:
                        duration = (Services.PulseOutputDuration)3;
                        break;
                    case 5:
                        duration = (Services.PulseOutputDuration)4;
                        break;
                    case 6:
                        duration = (Services.PulseOutputDuration)5;
                        break;
                    case 7:
                        duration = (Services.PulseOutputDuration)6;
                        break;
                    case 8:
                        duration = (Services.PulseOutputDuration)7;
                        break;
                    case 9:
                        duration = (Services.PulseOutputDuration)8;
                        break;

                }

                return duration;

           
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un PulseOutputValue à partir de la valeur du registre correspondant.
        /// </summary>
        public static PulseOutputValue GetPulseOutputValueFromValue(ushort regValue)
        {
           
                // Starts at enum value 1, so register 1 and every register above 5 read as 1.
                // Registers 0 and 2 to 5 keep their own number, which makes the mapping the
                // identity on 0 to 5.
                PulseOutputValue value = (Services.PulseOutputValue)1;
                switch (regValue)
                {
                    case 0:
                        value = (Services.PulseOutputValue)0;
                        break;
                    case 2:
                        value = (Services.PulseOutputValue)2;
                        break;
                    case 3:
                        value = (Services.PulseOutputValue)3;
                        break;
                    case 4:
                        value = (Services.PulseOutputValue)4;
                        break;
                    case 5:
                        value = (Services.PulseOutputValue)5;
                        break;

                }

                return value;
           
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un PulseOutputAllocation à partir de la valeur du registre correspondant.
        /// </summary>
        public static PulseOutputAllocation GetPulseOutputAllocationFromValueA40A60(ushort regValue)
        {
          
                // Same shape as the pulse value reader: registers 0, 2, 3 and 4 give the enum
                // value with the same number, and register 1 or anything above 4 gives enum value
                // 1. GetValueFromPulseOutputAllocationA40A60 is the inverse.
                PulseOutputAllocation PulseOutputAllocation = (Services.PulseOutputAllocation)1;
                switch (regValue)
                {
                    case 0:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)0;
                        break;
                    case 2:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)2;
                        break;
                    case 3:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)3;
                        break;
                    case 4:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)4;
                        break;
                }

                return PulseOutputAllocation;
         
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un PulseOutputAllocation à partir de la valeur du registre correspondant.
        /// </summary>
        public static PulseOutputAllocation GetPulseOutputAllocationFromValueA10A20(ushort regValue)
        {
                // Uses a sparse numbering: registers 0 and 1 keep their number, 2 gives enum value
                // 5 and 3 gives 6. Anything above 3 reads as enum value 0, so this reader never
                // produces enum values 2 to 4.
                PulseOutputAllocation PulseOutputAllocation = (Services.PulseOutputAllocation)0;
                switch (regValue)
                {
                    case 0:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)0;
                        break;
                    case 1:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)1;
                        break;
                    case 2:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)5;
                        break;
                    case 3:
                        PulseOutputAllocation = (Services.PulseOutputAllocation)6;
                        break;
                  
                }
                return PulseOutputAllocation;
           
        }


        /// <summary>
        /// Registers 1 to 4 give enum values 0 to 3, and registers 5 to 15 give enum values 9 to
        /// 19, four more than the register, so register 7 gives 11. Register 0 and anything above
        /// 15 give enum value 0, the same as register 1. GetValueFromPulseAlarmTypeA10A20 is the
        /// inverse.
        /// </summary>
        public static PulseAlarmType GetPulseAlarmTypeFromValueA10A20(ushort regValue)
        {
            //for (A10/A11/A14/A20 and IO modules)
          
                PulseAlarmType PulseAlarmType = (Services.PulseAlarmType)0;
                switch (regValue)
                {
                    case 1:
                        PulseAlarmType = (Services.PulseAlarmType)0;
                        break;
                    case 2:
                        PulseAlarmType = (Services.PulseAlarmType)1;
                        break;
                    case 3:
                        PulseAlarmType = (Services.PulseAlarmType)2;
                        break;
                    case 4:
                        PulseAlarmType = (Services.PulseAlarmType)3;
                        break;
                    case 5:
                        // The jump from enum value 3 to 9 means enum values 4 to 8 have no
                        // register in this table.
                        PulseAlarmType = (Services.PulseAlarmType)9;
                        break;
                    case 6:
                        PulseAlarmType = (Services.PulseAlarmType)10;
                        break;
                    case 7:
                        PulseAlarmType = (Services.PulseAlarmType)11;
                        break;
                    case 8:
                        PulseAlarmType = (Services.PulseAlarmType)12;
                        break;
                    case 9:
                        PulseAlarmType = (Services.PulseAlarmType)13;
                        break;
                    case 10:
                        PulseAlarmType = (Services.PulseAlarmType)14;
                        break;
                    case 11:
                        PulseAlarmType = (Services.PulseAlarmType)15;
                        break;
                    case 12:
                        PulseAlarmType = (Services.PulseAlarmType)16;
                        break;
                    case 13:
                        PulseAlarmType = (Services.PulseAlarmType)17;
                        break;
                    case 14:
                        PulseAlarmType = (Services.PulseAlarmType)18;
                        break;
                    case 15:
                        PulseAlarmType = (Services.PulseAlarmType)19;
                        break;
                }
                return PulseAlarmType;
           
        }

        /// <summary>
        /// Uses a sparser numbering than GetPulseAlarmTypeFromValueA10A20 for the same enum: 1 to 3
        /// give 0 to 2, 5 to 9 give 9 to 13 (register plus 4), 15 to 17 give 14 to 16 (register
        /// minus 1), and 21 gives 20. Register 10 therefore reads as 0 here but as 14 in the A10A20
        /// reader.
        /// </summary>
        public static PulseAlarmType GetPulseAlarmTypeFromValueA17(ushort regValue)
        {
            //for (A17 new Output modules)
           
                PulseAlarmType PulseAlarmType = (Services.PulseAlarmType)0;
                switch (regValue)
                {
                    case 1:
                        PulseAlarmType = (Services.PulseAlarmType)0;
                        break;
                    case 2:
                        PulseAlarmType = (Services.PulseAlarmType)1;
                        break;
                    case 3:
                        PulseAlarmType = (Services.PulseAlarmType)2;
                        break;
                    // Register 4 has no case here, unlike the A10A20 table, so it reads as enum
                    // value 0.
                    case 5:
                        PulseAlarmType = (Services.PulseAlarmType)9;
                        break;
                    case 6:
                        PulseAlarmType = (Services.PulseAlarmType)10;
                        break;
                    case 7:
                        PulseAlarmType = (Services.PulseAlarmType)11;
                        break;
                    case 8:
                        PulseAlarmType = (Services.PulseAlarmType)12;
                        break;
                    case 9:
                        PulseAlarmType = (Services.PulseAlarmType)13;
                        break;
                    // Registers 10 to 14 have no case; numbering resumes at 15 with enum value 14,
                    // one below the register.
                    case 15:
                        PulseAlarmType = (Services.PulseAlarmType)14;
                        break;
                    case 16:
                        PulseAlarmType = (Services.PulseAlarmType)15;
                        break;
                    case 17:
                        PulseAlarmType = (Services.PulseAlarmType)16;
                        break;
                    // Registers 18 to 20 have no case and read as enum value 0; 21 gives enum
                    // value 20.
                    case 21:
                        PulseAlarmType = (Services.PulseAlarmType)20;
                        break;
                }
                return PulseAlarmType;
        }

        /// <summary>
        /// Passes 0 and 1 straight through as RelayState values; any other register reads as 0.
        /// GetValueFromRelayState is the inverse.
        /// </summary>
        public static RelayState GetRelayStateFromValue(ushort regValue)
        {
          
                RelayState relayState = (Services.RelayState)0;
                switch (regValue)
                {
                    case 0:
                        relayState = (Services.RelayState)0;
                        break;
                    case 1:
                        relayState = (Services.RelayState)1;
                        break;


                }

                return relayState;
               
        }


        /// <summary>
        /// Inverse of GetPulseOutputDurationFromValue: enum values 1 to 8 are written as one more
        /// than themselves, so (PulseOutputDuration)4 writes 5. Enum value 0 and anything above 8
        /// write 1, which the reader turns back into 0, so 0 round-trips even though it has no
        /// case.
        /// </summary>
        public static ushort GetValueFromPulseOutputDuration(PulseOutputDuration enumValue)
        {
            //All Pulse Energy (A40, others)
            
                ushort duration = 1;
                switch (enumValue)
                {
                    case (Rennetix.Services.PulseOutputDuration)1:
                        duration = 2;
                        break;
                    case (Rennetix.Services.PulseOutputDuration)2:
                        duration = 3;
                        break;
                    case (Rennetix.Services.PulseOutputDuration)3:
                        duration = 4;
                        break;
                    case (Rennetix.Services.PulseOutputDuration)4:
                        duration = 5;
                        break;
                    case (Rennetix.Services.PulseOutputDuration)5:
                        duration = 6;
                        break;
                    case (Rennetix.Services.PulseOutputDuration)6:
                        duration = 7;
                        break;
                    case (Rennetix.Services.PulseOutputDuration)7:
                        duration = 8;
                        break;
                    case (Rennetix.Services.PulseOutputDuration)8:
                        duration = 9;
                        break;
                }

                return duration;
           
        }

        /// <summary>
        /// Identity on 0 and 2 to 5. Enum value 1 and anything not listed are written as 1 through
        /// the initialiser, so an enum value of 7 is written as 1 and reads back as 1.
        /// </summary>
        public static ushort GetValueFromPulseOutputValue(PulseOutputValue enumValue)
        {
          
                ushort value = 1;
                switch (enumValue)
                {
                    case (Rennetix.Services.PulseOutputValue)0:
                        value = 0;
                        break;
                    case (Rennetix.Services.PulseOutputValue)2:
                        value = 2;
                        break;
                    case (Rennetix.Services.PulseOutputValue)3:
                        value = 3;
                        break;
                    case (Rennetix.Services.PulseOutputValue)4:
                        value = 4;
                        break;
                    case (Rennetix.Services.PulseOutputValue)5:
                        value = 5;
                        break;
                }

                return value;
          
        }

        /// <summary>
        /// Mirror of GetPulseOutputAllocationFromValueA40A60: enum values 0, 2, 3 and 4 are written
        /// unchanged, and everything else, 1 included, is written as 1.
        /// </summary>
        public static ushort GetValueFromPulseOutputAllocationA40A60(PulseOutputAllocation enumValue)
        {
          
                ushort value = 1;
                switch (enumValue)
                {
                    case (Rennetix.Services.PulseOutputAllocation)0:
                        value = 0;
                        break;
                    case (Rennetix.Services.PulseOutputAllocation)2:
                        value = 2;
                        break;
                    case (Rennetix.Services.PulseOutputAllocation)3:
                        value = 3;
                        break;
                    case (Rennetix.Services.PulseOutputAllocation)4:
                        value = 4;
                        break;
                }

                return value;
           
        }


        /// <summary>
        /// Inverse of GetPulseOutputAllocationFromValueA10A20: 0 and 1 are unchanged, 5 becomes 2
        /// and 6 becomes 3. Enum values 2, 3 and 4 fall through to 0 and read back as allocation 0,
        /// so they do not survive a round trip through this pair;
        /// GetValueFromPulseOutputAllocationNewA10A20 has cases for them.
        /// </summary>
        public static ushort GetValueFromPulseOutputAllocationA10A20(PulseOutputAllocation enumValue)
        {
            //Pulse control output new A10 A11 A14 A20 and IO modules (V2.8 requise)
          
                ushort value = 0;
                switch (enumValue)
                {
                    case (Rennetix.Services.PulseOutputAllocation)0:
                        value = 0;
                        break;
                    case (Rennetix.Services.PulseOutputAllocation)1:
                        value = 1;
                        break;
                    case (Rennetix.Services.PulseOutputAllocation)5:
                        value = 2;
                        break;
                    case (Rennetix.Services.PulseOutputAllocation)6:
                        value = 3;
                        break;
                }

                return value;
           
        }

        /// <summary>
        /// Inverse of GetPulseAlarmTypeFromValueA10A20: enum values 0 to 3 are written as 1 to 4,
        /// and 9 to 19 as 5 to 15, four less, so 11 writes 7. Enum values 4 to 8 or above 19 keep
        /// the initial 1 and read back as enum value 0.
        /// </summary>
        public static ushort GetValueFromPulseAlarmTypeA10A20(PulseAlarmType enumValue)
        {
            //for (A10/A11/A14/A20 and IO modules)

                ushort value = 1;
                switch (enumValue)
                {
                    case (Rennetix.Services.PulseAlarmType)0:
                        value = 1;
                        break;
                    case (Rennetix.Services.PulseAlarmType)1:
                        value = 2;
                        break;
                    case (Rennetix.Services.PulseAlarmType)2:
                        value = 3;
                        break;
                    case (Rennetix.Services.PulseAlarmType)3:
                        value = 4;
                        break;
                    case (Rennetix.Services.PulseAlarmType)9:
                        value = 5;
                        break;
                    case (Rennetix.Services.PulseAlarmType)10:
                        value = 6;
                        break;
                    case (Rennetix.Services.PulseAlarmType)11:
                        value = 7;
                        break;
                    case (Rennetix.Services.PulseAlarmType)12:
                        value = 8;
                        break;
                    case (Rennetix.Services.PulseAlarmType)13:
                        value = 9;
                        break;
                    case (Rennetix.Services.PulseAlarmType)14:
                        value = 10;
                        break;
                    case (Rennetix.Services.PulseAlarmType)15:
                        value = 11;
                        break;
                    case (Rennetix.Services.PulseAlarmType)16:
                        value = 12;
                        break;
                    case (Rennetix.Services.PulseAlarmType)17:
                        value = 13;
                        break;
                    case (Rennetix.Services.PulseAlarmType)18:
                        value = 14;
                        break;
                    case (Rennetix.Services.PulseAlarmType)19:
                        value = 15;
                        break;

                }
                return value;
         
        }

        /// <summary>
        /// Inverse of GetPulseAlarmTypeFromValueA17: 0 to 2 write 1 to 3, 9 to 13 write 5 to 9, 14
        /// to 16 write 15 to 17, and 20 writes 21. Any other enum value writes 1, which reads back
        /// as 0. For instance, enum value 17 writes 1 here, whereas
        /// GetValueFromPulseAlarmTypeA10A20 writes it as 13.
        /// </summary>
        public static ushort GetValueFromPulseAlarmTypeA17(PulseAlarmType enumValue)
        {
            //for (A17 new Output modules)
          
                ushort value = 1;
                switch (enumValue)
                {
                    case (Rennetix.Services.PulseAlarmType)0:
                        value = 1;
                        break;
                    case (Rennetix.Services.PulseAlarmType)1:
                        value = 2;
                        break;
                    case (Rennetix.Services.PulseAlarmType)2:
                        value = 3;
                        break;
                    case (Rennetix.Services.PulseAlarmType)9:
                        value = 5;
                        break;
                    case (Rennetix.Services.PulseAlarmType)10:
                        value = 6;
                        break;
                    case (Rennetix.Services.PulseAlarmType)11:
                        value = 7;
                        break;
                    case (Rennetix.Services.PulseAlarmType)12:
                        value = 8;
                        break;
                    case (Rennetix.Services.PulseAlarmType)13:
                        value = 9;
                        break;
                    case (Rennetix.Services.PulseAlarmType)14:
                        value = 15;
                        break;
                    case (Rennetix.Services.PulseAlarmType)15:
                        value = 16;
                        break;
                    case (Rennetix.Services.PulseAlarmType)16:
                        value = 17;
                        break;
                    case (Rennetix.Services.PulseAlarmType)20:
                        value = 21;
                        break;
                }

                return value;
          
        }

        /// <summary>
        /// Writes RelayState values 0 and 1 as themselves and anything else as 0, matching exactly
        /// what GetRelayStateFromValue accepts.
        /// </summary>
        public static ushort GetValueFromRelayState(RelayState enumValue)
        {
          
                ushort value = 0;
                switch (enumValue)
                {
                    case (Rennetix.Services.RelayState)0:
                        value = 0;
                        break;
                    case (Rennetix.Services.RelayState)1:
                        value = 1;
                        break;
                }

                return value;
         
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un HourAllocation à partir d'un chiffre
        /// </summary>

        public static HourAllocation GetSuitableHourAllocationForValue(ushort regval)
        {
            // Registers 0 to 8 select None, then Analog_1 to Analog_6, then Alarm_1 and Alarm_2,
            // in that order. The switch has no default, so 9 and above keep None.
            HourAllocation hourAllocation = HourAllocation.None;
            switch (regval)
            {
                case 0:
                    hourAllocation = HourAllocation.None;
                    break;
                case 1:
                    hourAllocation = HourAllocation.Analog_1;
                    break;
                case 2:
                    hourAllocation = HourAllocation.Analog_2;
                    break;
                case 3:
                    hourAllocation = HourAllocation.Analog_3;
                    break;
                case 4:
                    hourAllocation = HourAllocation.Analog_4;
                    break;
                case 5:
                    hourAllocation = HourAllocation.Analog_5;
                    break;
                case 6:
                    hourAllocation = HourAllocation.Analog_6;
                    break;
                case 7:
                    hourAllocation = HourAllocation.Alarm_1;
                    break;
                case 8:
                    hourAllocation = HourAllocation.Alarm_2;
                    break;
            }
            return hourAllocation;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un HourAllocation en chiffre à parti de son enum
        /// </summary>
        /// <param name="hourAllocation"></param>
        /// <returns></returns>
        public static ushort GetSuitableHourAllocationValueforEnum(HourAllocation hourAllocation)
        {
            // Inverse of GetSuitableHourAllocationForValue; an unlisted value keeps 0 and reads
            // back as None.
            ushort value = 0;
            switch (hourAllocation)
            {
                case HourAllocation.None:
                    value = 0;
                    break;
                case HourAllocation.Analog_1:
                    value = 1;
                    break;
                case HourAllocation.Analog_2:
                    value = 2;
                    break;
                case HourAllocation.Analog_3:
                    value = 3;
                    break;
                case HourAllocation.Analog_4:
                    value = 4;
                    break;
                case HourAllocation.Analog_5:
                    value = 5;
                    break;
                case HourAllocation.Analog_6:
                    value = 6;
                    break;
                case HourAllocation.Alarm_1:
                    value = 7;
                    break;
                case HourAllocation.Alarm_2:
                    value = 8;
                    break;
            }

            return value;
        }


        /// <summary>
        /// Méthode permettant de définir la valeur d'un CTPrimary (enum) à partir de la valeur de son registre correspondant.
        /// </summary>
        public static Services.RetrofitCTPrimary GetRetrofitCTPrimaryFromValue(ushort regValue)
        {
            // The register holds the rating in amps. Only 100, 250, 400 and 600 are recognised,
            // and any other value, such as 200, reads as CT_100A.
            Services.RetrofitCTPrimary ctPrimary = Services.RetrofitCTPrimary.CT_100A;
            switch (regValue)
            {
                case 100:
                    ctPrimary = Services.RetrofitCTPrimary.CT_100A;
                    break;
                case 250:
                    ctPrimary = Services.RetrofitCTPrimary.CT_250A;
                    break;
                case 400:
                    ctPrimary = Services.RetrofitCTPrimary.CT_400A;
                    break;
                case 600:
                    ctPrimary = Services.RetrofitCTPrimary.CT_600A;
                    break;
            }
            return ctPrimary;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un CTPrimary (enum) à partir de la valeur de son registre correspondant.
        /// </summary>
        public static ushort GetValueFromRetrofitCTPrimary(RetrofitCTPrimary enumValue)
        {
            // Writes the rating in amps; an unlisted enum value writes 100, which reads back as
            // CT_100A.
            ushort regValue = 100;
            switch (enumValue)
            {
                case RetrofitCTPrimary.CT_100A:
                    regValue = 100;
                    break;
                case RetrofitCTPrimary.CT_250A:
                    regValue = 250;
                    break;
                case RetrofitCTPrimary.CT_400A:
                    regValue = 400;
                    break;
                case RetrofitCTPrimary.CT_600A:
                    regValue = 600;
                    break;
            }
            return regValue;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un DateTimeZone (enum) à partir de la valeur de son registre correspondant.
        /// </summary>
        public static Services.DateTimeZone GetTimeZoneValue(int timezoneValue)
        {
            // The value is an offset from UTC in seconds, which is why the parameter is a signed
            // int rather than a ushort, and names with an underscore right after UTC take the
            // negative offsets. For example, -16200 is -4.5 × 3600 and gives UTC_4_30, and 20700
            // is 5.75 × 3600 and gives UTC5_45. Listed offsets run from -43200 (UTC_12) to 46800
            // (UTC13).
            Services.DateTimeZone dtZone = Services.DateTimeZone.UTC;
            // Only exact matches count: offsets are not rounded to the nearest zone, so 1800 or
            // 3601 falls back to UTC.
            switch (timezoneValue)
            {
                case -43200:
                    dtZone = Services.DateTimeZone.UTC_12;
                    break;
                case -39600:
                    dtZone = Services.DateTimeZone.UTC_11;
                    break;
                case -36000:
                    dtZone = Services.DateTimeZone.UTC_10;
                    break;
                case -32400:
                    dtZone = Services.DateTimeZone.UTC_9;
                    break;
                case -28800:
                    dtZone = Services.DateTimeZone.UTC_8;
                    break;
                case -25200:
                    dtZone = Services.DateTimeZone.UTC_7;
                    break;
                case -21600:
                    dtZone = Services.DateTimeZone.UTC_6;
                    break;
                case -18000:
                    dtZone = Services.DateTimeZone.UTC_5;
                    break;
                case -16200:
                    dtZone = Services.DateTimeZone.UTC_4_30;
                    break;
                case -14400:
                    dtZone = Services.DateTimeZone.UTC_4;
                    break;
                case -12600:
                    dtZone = Services.DateTimeZone.UTC_3_30;
                    break;
                case -10800:
                    dtZone = Services.DateTimeZone.UTC_3; ;
                    break;
                case -7200:
                    dtZone = Services.DateTimeZone.UTC_2;
                    break;
                case -3600:
                    dtZone = Services.DateTimeZone.UTC_1;
                    break;
                case 0:
                    dtZone = Services.DateTimeZone.UTC;
                    break;
                case 3600:
                    dtZone = Services.DateTimeZone.UTC1;
                    break;
                case 7200:
                    dtZone = Services.DateTimeZone.UTC2;
                    break;
                case 10800:
                    dtZone = Services.DateTimeZone.UTC3;
                    break;
                case 12600:
                    dtZone = Services.DateTimeZone.UTC3_30;
                    break;
                case 14400:
                    dtZone = Services.DateTimeZone.UTC4;
                    break;
                case 16200:
                    dtZone = Services.DateTimeZone.UTC4_30;
                    break;
                case 18000:
                    dtZone = Services.DateTimeZone.UTC5;
                    break;
                case 19800:
                    dtZone = Services.DateTimeZone.UTC5_30;
                    break;
                case 20700:
                    dtZone = Services.DateTimeZone.UTC5_45;
                    break;
                case 21600:
                    dtZone = Services.DateTimeZone.UTC6;
                    break;
                case 23400:
                    dtZone = Services.DateTimeZone.UTC6_30;
                    break;
                case 25200:
                    dtZone = Services.DateTimeZone.UTC7;
                    break;
                case 28800:
                    dtZone = Services.DateTimeZone.UTC8;
                    break;
                case 32400:
                    dtZone = Services.DateTimeZone.UTC9;
                    break;
                case 34200:
                    dtZone = Services.DateTimeZone.UTC9_30;
                    break;
                case 36000:
                    dtZone = Services.DateTimeZone.UTC10;
                    break;
                case 39600:
                    dtZone = Services.DateTimeZone.UTC11;
                    break;
                case 43200:
                    dtZone = Services.DateTimeZone.UTC12;
                    break;
                case 46800:
                    dtZone = Services.DateTimeZone.UTC13;
                    break;
            }
            return dtZone;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un DateTimeZone (enum) à partir de la valeur de son registre correspondant.
        /// </summary>
        public static int SetTimeZoneValue(Services.DateTimeZone dateTimeZoneValue)
        {
            // The inverse of GetTimeZoneValue. A zone that is not listed is written as 0 and
            // reads back as UTC.
            int dtZone = 0;
            // Each case is the seconds offset for its zone; for example UTC5_30 writes 19800,
            // which is 5.5 × 3600. Every zone GetTimeZoneValue can return has a case here, so all
            // of them round-trip exactly.
            switch (dateTimeZoneValue)
            {
                case DateTimeZone.UTC_1:
                    dtZone = -3600;
                    break;
                case DateTimeZone.UTC_2:
                    dtZone = -7200;
                    break;
                case DateTimeZone.UTC_3:
                    dtZone = -10800;
                    break;
                case DateTimeZone.UTC_3_30:
                    dtZone = -12600;
                    break;
                case DateTimeZone.UTC_4:
                    dtZone = -14400;
                    break;
                case DateTimeZone.UTC_4_30:
                    dtZone = -16200;
                    break;
                case DateTimeZone.UTC_5:
                    dtZone = -18000;
                    break;
                case DateTimeZone.UTC_6:
                    dtZone = -21600;
                    break;
                case DateTimeZone.UTC_7:
                    dtZone = -25200;
                    break;
                case DateTimeZone.UTC_8:
                    dtZone = -28800;
                    break;
                case DateTimeZone.UTC_9:
                    dtZone = -32400;
                    break;
                case DateTimeZone.UTC_10:
                    dtZone = -36000;
                    break;
                case DateTimeZone.UTC_11:
                    dtZone = -39600;
                    break;
                case DateTimeZone.UTC_12:
                    dtZone = -43200;
                    break;
                case DateTimeZone.UTC:
                    dtZone = 0;
                    break;
                case DateTimeZone.UTC1:
                    dtZone = 3600;
                    break;
                case DateTimeZone.UTC2:
                    dtZone = 7200;
                    break;
                case DateTimeZone.UTC3:
                    dtZone = 10800;
                    break;
                case DateTimeZone.UTC3_30:
                    dtZone = 12600;
                    break;
                case DateTimeZone.UTC4:
                    dtZone = 14400;
                    break;
                case DateTimeZone.UTC4_30:
                    dtZone = 16200;
                    break;
                case DateTimeZone.UTC5:
                    dtZone = 18000;
                    break;
                case DateTimeZone.UTC5_30:
                    dtZone = 19800;
                    break;
                case DateTimeZone.UTC5_45:
                    dtZone = 20700;
                    break;
                case DateTimeZone.UTC6:
                    dtZone = 21600;
                    break;
                case DateTimeZone.UTC6_30:
                    dtZone = 23400;
                    break;
                case DateTimeZone.UTC7:
                    dtZone = 25200;
                    break;
                case DateTimeZone.UTC8:
                    dtZone = 28800;
                    break;
                case DateTimeZone.UTC9:
                    dtZone = 32400;
                    break;
                case DateTimeZone.UTC9_30:
                    dtZone = 34200;
                    break;
                case DateTimeZone.UTC10:
                    dtZone = 36000;
                    break;
                case DateTimeZone.UTC11:
                    dtZone = 39600;
                    break;
                case DateTimeZone.UTC12:
                    dtZone = 43200;
                    break;
                case DateTimeZone.UTC13:
                    dtZone = 46800;
                    break;
            }
            return dtZone;
        }

        /// <summary>
        /// Reads a register whose first three values are rotated against the enum: 0 gives enum
        /// value 2, 1 gives 0 and 2 gives 1, while 3 and 4 keep their number. Anything above 4
        /// reads as enum value 2, the same as register 0.
        /// </summary>
        public static Services.PulseOutputAllocation GetPulseOutputAllocationFromValueA40A60NewSoftware(ushort regValue)
        {
            PulseOutputAllocation PulseOutputAllocation = (Services.PulseOutputAllocation)2;
            switch (regValue)
            {
                case 0:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)2;
                    break;
                case 1:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)0;
                    break;
                case 2:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)1;
                    break;
                case 3:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)3;
                    break;
                case 4:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)4;
                    break;
            }
            return PulseOutputAllocation;
        }

        /// <summary>
        /// Method that checks the value for PulseOutputAllocation enum.
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static ushort GetValueFromPulseOutputAllocationA40A60NewSoftware(PulseOutputAllocation enumValue)
        {
            // Inverse of GetPulseOutputAllocationFromValueA40A60NewSoftware: enum values 2, 0 and
            // 1 write 0, 1 and 2, and 3 and 4 write themselves. Any other enum value, such as 5,
            // writes 0, which reads back as enum value 2, so it is not preserved.
            ushort value = 0;
            switch (enumValue)
            {
                case (Rennetix.Services.PulseOutputAllocation)2:
                    value = 0;
                    break;
                case (Rennetix.Services.PulseOutputAllocation)0:
                    value = 1;
                    break;
                case (Rennetix.Services.PulseOutputAllocation)1:
                    value = 2;
                    break;
                case (Rennetix.Services.PulseOutputAllocation)3:
                    value = 3;
                    break;
                case (Rennetix.Services.PulseOutputAllocation)4:
                    value = 4;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Mehod that checks the value for tariff source enums.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static TariffSource GetTariffSource(ushort value)
        {
            // Starts at DynamicProfile, so every unlisted register, such as 9, reads as
            // DynamicProfile, the same as register 1.
            TariffSource source = TariffSource.DynamicProfile;
            switch (value)
            {
                case 0:
                    source = TariffSource.Timer;
                    break;
                case 1:
                    source = TariffSource.DynamicProfile;
                    break;
                case 2:
                    source = TariffSource.Inputs;
                    break;
                case 3:
                    source = TariffSource.Communication;
                    break;
                // 0xFFFF is 65535, the largest ushort. It is matched explicitly but gives the same
                // DynamicProfile the fallback would, so removing this case would not change any
                // result.
                case 0xFFFF:
                    source = TariffSource.DynamicProfile;
                    break;
            }
            return source;
        }

        /// <summary>
        /// Writes Timer, DynamicProfile, Inputs and Communication as 0 to 3, mirroring
        /// GetTariffSource. It never writes 0xFFFF.
        /// </summary>
        public static ushort SetTariffSource(TariffSource source)
        {
            // The initial value is Timer's numeric enum value. All four members overwrite it, so
            // it only matters for a TariffSource outside these cases.
            ushort reg = (ushort)TariffSource.Timer;
            switch (source)
            {
                case TariffSource.Timer:
                    reg = 0;
                    break;
                case TariffSource.DynamicProfile:
                    reg = 1;
                    break;
                case TariffSource.Inputs:
                    reg = 2;
                    break;
                case TariffSource.Communication:
                    reg = 3;
                    break;
            }

            return reg;
        }

        // for A44
        public static BaudRate GetBaudRateDxx(ushort regVal)
        {
            // Starts at 38400 bps, which is register 2 in this table; the switch has no default,
            // so registers above 4 keep it.
            Services.BaudRate baudRate = Services.BaudRate._38400bps;
            // Five-entry table starting at 9600 bps: 0 to 4 give 9600, 19200, 38400, 57600 and
            // 115200 bps, so register n here means the same rate as register n+3 in GetBaudRate.
            switch (regVal)
            {
                case 0:
                    baudRate = Services.BaudRate._9600bps;
                    break;
                case 1:
                    baudRate = Services.BaudRate._19200bps;
                    break;
                case 2:
                    baudRate = Services.BaudRate._38400bps;
                    break;
                case 3:
                    baudRate = Services.BaudRate._57600bps;
                    break;
                case 4:
                    baudRate = Services.BaudRate._115200bps;
                    break;
            }
            return baudRate;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur du BaudRate à partir de l'enum correspondante
        /// </summary>
        public static ushort GetSuitableBaudRateValueforEnumDxx(Services.BaudRate baudRate)
        {
            // Starts at 2, the 38400 bps index in this table, so rates below 9600 bps such as
            // _4800bps are written as 38400 bps. GetBaudRateDxx reads this numbering back.
            ushort value = 2;
            switch (baudRate)
            {
                case Services.BaudRate._9600bps:
                    value = 0;
                    break;
                case Services.BaudRate._19200bps:
                    value = 1;
                    break;
                case Services.BaudRate._38400bps:
                    value = 2;
                    break;
                case Services.BaudRate._57600bps:
                    value = 3;
                    break;
                case Services.BaudRate._115200bps:
                    value = 4;
                    break;

            }
            return value;
        }

        /// <summary>
        /// Method that checks the value for SNMP Activation enums.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SNMPActivation GetSNMPActivation(ushort value)
        {
            // Only 0, 3 and 7 are recognised; every other register, including 1 or 2, reads as
            // SNMPV12, the same as 0.
            SNMPActivation snmpStatus = SNMPActivation.SNMPV12;
            switch (value)
            {
                case 0:
                    snmpStatus = SNMPActivation.SNMPV12;
                    break;
                case 3:
                    snmpStatus = SNMPActivation.SNMPV1_SNMPV2C_SNMPV3;
                    break;
                case 7:
                    snmpStatus = SNMPActivation.SNMPV3_Only;
                    break;
            }
            return snmpStatus;
        }

        /// <summary>
        /// Method that checks the value for SNMP Authentication Protocol enums.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>

        public static SNMPAuthenticationProtocol GetSNMPAuthenticationProtocol(ushort value)
        {
            // Values 0, 1 and 2 give None, MD5 and SHA; higher values stay None.
            // SetSNMPAuthenticationProtocol writes the same numbers.
            SNMPAuthenticationProtocol authentication = SNMPAuthenticationProtocol.None;
            switch (value)
            {
                case 0:
                    authentication = SNMPAuthenticationProtocol.None;
                    break;
                case 1:
                    authentication = SNMPAuthenticationProtocol.MD5;
                    break;
                case 2:
                    authentication = SNMPAuthenticationProtocol.SHA;
                    break;
            }

            return authentication;
        }

        /// <summary>
        /// Method that checks the value for SNMP Privacy Protocol enums.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static SNMPPrivacyProtocol GetSNMPPrivacyProtocol(ushort value)
        {
            // Values 0, 1 and 2 give None, DES and AES; higher values stay None.
            // SetSNMPPrivacyProtocol is the inverse.
            SNMPPrivacyProtocol privacy = SNMPPrivacyProtocol.None;
            switch (value)
            {
                case 0:
                    privacy = SNMPPrivacyProtocol.None;
                    break;
                case 1:
                    privacy = SNMPPrivacyProtocol.DES;
                    break;
                case 2:
                    privacy = SNMPPrivacyProtocol.AES;
                    break;
            }

            return privacy;
        }

        /// <summary>
        /// Method that checks the value for SNMPTrapConfiguration enums.
        /// </summary>
        /// <param name="value">Register value</param>
        /// <returns></returns>
        public static SNMPTrapConfiguration GetSNMPTrapConfiguration(ushort value)
        {
            // Values 0, 1 and 2 give None, V1 and V2C; higher values stay None.
            // SetSNMPTrapConfiguration is the inverse.
            SNMPTrapConfiguration trapConfig = SNMPTrapConfiguration.None;
            switch (value)
            {
                case 0:
                    trapConfig = SNMPTrapConfiguration.None;
                    break;
                case 1:
                    trapConfig = SNMPTrapConfiguration.V1;
                    break;
                case 2:
                    trapConfig = SNMPTrapConfiguration.V2C;
                    break;
            }

            return trapConfig;
        }

        /// <summary>
        /// Writes the three activation modes as 0, 3 and 7, the only values GetSNMPActivation
        /// decodes, so each mode round-trips.
        /// </summary>
        public static ushort SetSNMPActivation(SNMPActivation value)
        {
            // Seeded with SNMPV12's numeric enum value. Each of the three members overwrites it,
            // so the seed matters only for a value outside them.
            ushort reg = (ushort)SNMPActivation.SNMPV12;
            switch (value)
            {
                case SNMPActivation.SNMPV12:
                    reg = 0;
                    break;
                case SNMPActivation.SNMPV1_SNMPV2C_SNMPV3:
                    // 0x03 and 0x07 are the same numbers as the 3 and 7 cases in
                    // GetSNMPActivation.
                    reg = 0x03;
                    break;
                case SNMPActivation.SNMPV3_Only:
                    reg = 0x07;
                    break;
            }

            return reg;
        }

        /// <summary>
        /// Mirror of GetSNMPAuthenticationProtocol: None, MD5 and SHA become 0, 1 and 2. A value
        /// outside them returns the initialiser, the numeric value of None.
        /// </summary>
        public static ushort SetSNMPAuthenticationProtocol(SNMPAuthenticationProtocol value)
        {
            ushort reg = (ushort)SNMPAuthenticationProtocol.None;
            switch (value)
            {
                case SNMPAuthenticationProtocol.None:
                    reg = 0;
                    break;
                case SNMPAuthenticationProtocol.MD5:
                    reg = 1;
                    break;
                case SNMPAuthenticationProtocol.SHA:
                    reg = 2;
                    break;
            }

            return reg;
        }

        /// <summary>
        /// Mirror of GetSNMPPrivacyProtocol: None, DES and AES become 0, 1 and 2. Other values
        /// return None's numeric value from the initialiser.
        /// </summary>
        public static ushort SetSNMPPrivacyProtocol(SNMPPrivacyProtocol value)
        {
            ushort reg = (ushort)SNMPPrivacyProtocol.None;
            switch (value)
            {
                case SNMPPrivacyProtocol.None:
                    reg = 0;
                    break;
                case SNMPPrivacyProtocol.DES:
                    reg = 1;
                    break;
                case SNMPPrivacyProtocol.AES:
                    reg = 2;
                    break;
            }

            return reg;
        }

        /// <summary>
        /// Mirror of GetSNMPTrapConfiguration: None, V1 and V2C become 0, 1 and 2. Other values
        /// return None's numeric value from the initialiser.
        /// </summary>
        public static ushort SetSNMPTrapConfiguration(SNMPTrapConfiguration value)
        {
            ushort reg = (ushort)SNMPTrapConfiguration.None;
            switch (value)
            {
                case SNMPTrapConfiguration.None:
                    reg = 0;
                    break;
                case SNMPTrapConfiguration.V1:
                    reg = 1;
                    break;
                case SNMPTrapConfiguration.V2C:
                    reg = 2;
                    break;
            }

            return reg;
        }

        /// <summary>
        /// Méthode permettant de définir la valeur d'un PulseOutputAllocation à partir de la valeur du registre correspondant.
        /// </summary>
        public static PulseOutputAllocation GetPulseOutputAllocationFromValueNewA10A20(ushort regValue)
        {
            //for (A10/A11/A14/A20 and IO modules)

            PulseOutputAllocation PulseOutputAllocation = (Services.PulseOutputAllocation)0;
            // Seven-entry table for the same enum as GetPulseOutputAllocationFromValueA10A20, in a
            // different order: registers 0, 1, 5 and 6 keep their number, while 2 gives enum value
            // 3, 3 gives 4 and 4 gives 2. Anything above 6 reads as 0. The two A10A20 readers
            // disagree from register 2 on; register 2 gives 5 in the older one and 3 here.
            switch (regValue)
            {
                case 0:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)0;
                    break;
                case 1:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)1;
                    break;
                case 2:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)3;
                    break;
                case 3:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)4;
                    break;
                case 4:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)2;
                    break;
                case 5:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)5;
                    break;
                case 6:
                    PulseOutputAllocation = (Services.PulseOutputAllocation)6;
                    break;
            }

            return PulseOutputAllocation;
        }

        /// <summary>
        /// Method that checks the value for PulseOutputAllocation enum.
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static ushort GetValueFromPulseOutputAllocationNewA10A20(PulseOutputAllocation enumValue)
        {
            //Pulse control output new A10 A11 A14 A20 and IO modules 

            ushort value = 0;
            // Exact inverse of GetPulseOutputAllocationFromValueNewA10A20 on enum values 0 to 6: 3
            // writes 2, 4 writes 3, 2 writes 4, and the rest keep their number. Values outside 0
            // to 6 write 0 and read back as 0.
            switch (enumValue)
            {
                case (Services.PulseOutputAllocation)0:
                    value = 0;
                    break;
                case (Services.PulseOutputAllocation)1:
                    value = 1;
                    break;
                case (Services.PulseOutputAllocation)3:
                    value = 2;
                    break;
                case (Services.PulseOutputAllocation)4:
                    value = 3;
                    break;
                case (Services.PulseOutputAllocation)2:
                    value = 4;
                    break;
                case (Services.PulseOutputAllocation)5:
                    value = 5;
                    break;
                case (Services.PulseOutputAllocation)6:
                    value = 6;
                    break;
            }

            return value;
        }
    }
}
