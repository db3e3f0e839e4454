/*
 * Enumerations for device settings and readings: time zones, current transformer ratings, energy
 * and load LED choices, criticality levels, panel board and CT options, clock sync sources, link
 * types, baud rates, and communication module protocols and profiles. Most enums open with
 * explicitly numbered members, then list further members with no number. The compiler numbers
 * those upward from the last explicit value, so they carry sequence numbers rather than the
 * quantity their names suggest. Any stored number for an unnumbered member depends on its
 * position, so inserting or reordering one renumbers every member after it.
 */
using System.ComponentModel.Design;

namespace Rennetix.Services
{
    /// <summary>
    /// Two naming schemes live in one type: the numbered UTCMinus/UTCPlus members from 0 to 33,
    /// then unnumbered GMT_ and UTC names that continue the count.
    /// </summary>
    public enum DateTimeZone
    {
        UTCMinus12 = 0,
        UTCMinus11 = 1,
        UTCMinus10 = 2,
        UTCMinus9 = 3,
        UTCMinus8 = 4,
        UTCMinus7 = 5,
        UTCMinus6 = 6,
        UTCMinus5 = 7,
        /// <summary>
        /// Members are numbered in order, not by offset: UTC is 14, and the half-hour zones shift
        /// all later numbers.
        /// </summary>
        UTCMinus4AndHalf = 8,
        UTCMinus4 = 9,
        UTCMinus3AndHalf = 10,
        UTCMinus3 = 11,
        UTCMinus2 = 12,
        UTCMinus1 = 13,
        UTC = 14,
        UTCPlus1 = 15,
        UTCPlus2 = 16,
        UTCPlus3 = 17,
        UTCPlus3AndHalf = 18,
        UTCPlus4 = 19,
        UTCPlus4AndHalf = 20,
        UTCPlus5 = 21,
        UTCPlus5AndHalf = 22,
        /// <summary>
        /// The value is 23 in order, not the 5:45 offset.
        /// </summary>
        UTCPlus5And45 = 23,
        UTCPlus6 = 24,
        UTCPlus6AndHalf = 25,
        UTCPlus7 = 26,
        UTCPlus8 = 27,
        UTCPlus9 = 28,
        UTCPlus9AndHalf = 29,
        UTCPlus10 = 30,
        UTCPlus11 = 31,
        UTCPlus12 = 32,
        UTCPlus13 = 33,
        /// <summary>
        /// Unnumbered from here, so GMT_Minus_10_00 takes 34 after UTCPlus13 and each later name
        /// adds one. That makes UTC1 68 and UTC_9 99. The names sort as text, not by offset, so
        /// adding one in sorted place shifts every value below it.
        /// </summary>
        GMT_Minus_10_00,
        GMT_Minus_11_00,
        GMT_Minus_12_00,
        GMT_Minus_1_00,
        GMT_Minus_2_00,
        GMT_Minus_3_00,
        GMT_Minus_3_30,
        GMT_Minus_4_00,
        GMT_Minus_4_30,
        GMT_Minus_5_00,
        GMT_Minus_6_00,
        GMT_Minus_7_00,
        GMT_Minus_8_00,
        GMT_Minus_9_00,
        GMT_Plus_0_00,
        GMT_Plus_10_00,
        GMT_Plus_11_00,
        GMT_Plus_12_00,
        GMT_Plus_13_00,
        GMT_Plus_1_00,
        GMT_Plus_2_00,
        GMT_Plus_3_00,
        GMT_Plus_3_30,
        GMT_Plus_4_00,
        GMT_Plus_4_30,
        GMT_Plus_5_00,
        GMT_Plus_5_30,
        GMT_Plus_5_45,
        GMT_Plus_6_00,
        GMT_Plus_6_30,
        GMT_Plus_7_00,
        GMT_Plus_8_00,
        GMT_Plus_9_00,
        GMT_Plus_9_30,
        UTC1,
        UTC10,
        UTC11,
        UTC12,
        UTC13,
        UTC2,
        UTC3,
        UTC3_30,
        UTC4,
        UTC4_30,
        UTC5,
        UTC5_30,
        UTC5_45,
        UTC6,
        UTC6_30,
        UTC7,
        UTC8,
        UTC9,
        UTC9_30,
        UTC_1,
        UTC_10,
        UTC_11,
        UTC_12,
        UTC_2,
        UTC_3,
        UTC_3_30,
        UTC_4,
        UTC_4_30,
        UTC_5,
        UTC_6,
        UTC_7,
        UTC_8,
        UTC_9,
    }

    public enum DateTimeZoneGMT
    {
        /// <summary>
        /// A sequential index and not an hour offset; GMTUTC is 33 and GMTGreenwich 30.
        /// </summary>
        GMTMinus10Hawaii =0,
        GMTMinus09Alaska = 1,
        GMTMinus08Tijuana = 2,
        GMTMinus08PacificTimeUSandCanada = 3,
        GMTMinus07MountainTimeUSandCanada = 4,
        GMTMinus07Chihuahua = 5,
        GMTMinus07Arizona = 6,
        GMTMinus06CentralTimeUSandCanada = 7,
        GMTMinus06Saskatchewan = 8,
        GMTMinus06Guadalajara = 9,
        GMTMinus06CentralAmerica = 10,
        GMTMinus05EasternTimeUSandCanada = 11,
        GMTMinus05IndianaEast = 12,
        GMTMinus05Bogota = 13,
        GMTMinus04Caracas = 14,
        GMTMinus04Asuncion = 15,
        GMTMinus04Cuiaba = 16,
        GMTMinus04AtlanticTimeCanada = 17,
        GMTMinus04LaPaz = 18,
        GMTMinus04Santiago = 19,
        GMTMinus03Newfoundland = 20,
        GMTMinus03Brasilia = 21,
        GMTMinus03Buenos = 22,
        GMTMinus03Cayenne = 23,
        GMTMinus03Greenland = 24,
        GMTMinus03Montevideo = 25,
        GMTMinus03Salvador = 26,
        GMTMinus02MidAtlantic = 27,
        GMTMinus01Azores = 28,
        GMTMinus01Cape = 29,
        GMTGreenwich = 30,
        GMTCasablanca = 31,
        GMTMonrovia = 32,
        GMTUTC = 33,
        GMTPlus01Belgrade = 34,
        GMTPlus01Sarajevo = 35,
        GMTPlus01Brussels = 36,
        GMTPlus01Amsterdam = 37,
        GMTPlus01Windhoek = 38,
        GMTPlus01West = 39,
        GMTPlus02Bucharest = 40,
        GMTPlus02Cairo = 41,
        GMTPlus02Helsinki = 42,
        GMTPlus02Istanbul = 43,
        GMTPlus02Jerusalem = 44,
        GMTPlus02Harare = 45,
        GMTPlus02EastEurope = 46,
        GMTPlus02Beirut = 47,
        GMTPlus02Damascus = 48,
        GMTPlus02Tripoli = 49,
        GMTPlus02Kaliningrad = 50,
        GMTPlus03Moscow = 51,
        GMTPlus03Kuwait = 52,
        GMTPlus03Nairobi = 53,
        GMTPlus03Baghdad = 54,
        GMTPlus03Amman = 55,
        GMTPlus03Tehran = 56,
        GMTPlus04Abu = 57,
        GMTPlus04Baku = 58,
        GMTPlus04Tbilisi = 59,
        GMTPlus04Yerevan = 60,
        GMTPlus04Port = 61,
        GMTPlus04Kabul = 62,
        GMTPlus05Yekaterinburg = 63,
        GMTPlus05Karachi = 64,
        GMTPlus05Ashgabat = 65,
        GMTPlus05Chennai = 66,
        GMTPlus05Sri = 67,
        GMTPlus05Kathmandu = 68,
        GMTPlus06Dhaka = 69,
        GMTPlus06Almaty = 70,
        GMTPlus06Novosibirsk = 71,
        GMTPlus06Yangon = 72,
        GMTPlus07Bangkok = 73,
        GMTPlus07Krasnoyarsk = 74,
        GMTPlus08Beijing = 75,
        GMTPlus08Kuala = 76,
        GMTPlus08Taipei = 77,
        GMTPlus08Perth = 78,
        GMTPlus08Irkutsk = 79,
        GMTPlus08Ulaanbaatar = 80,
        GMTPlus09Seoul = 81,
        GMTPlus09Osaka = 82,
        GMTPlus09Yakutsk = 83,
        GMTPlus09Darwin = 84,
        GMTPlus09Adelaide = 85,
        GMTPlus10Canberra = 86,
        GMTPlus10Brisbane = 87,
        GMTPlus10Hobart = 88,
        GMTPlus10Vladivostok = 89,
        GMTPlus10Guam = 90,
        GMTPlus11Srednekolymsk = 91,
        GMTPlus11Solomon = 92,
        GMTPlus12Kamchatka = 93,
        GMTPlus12Fiji = 94,
        GMTPlus12Auckland = 95,
        GMTPlus13Samoa = 96,
        GMTPlus13Nukualofa = 97,
        /// <summary>
        /// GMT takes 98, the next value after GMTPlus13Nukualofa at 97, and the names below count
        /// up by one, so GMT_Minus10_00 is 99.
        /// </summary>
        GMT,
        GMT_Minus10_00,
        GMT_Minus11_00,
        GMT_Minus12_00,
        GMT_Minus1_00,
        GMT_Minus2_00,
        GMT_Minus3_00,
        GMT_Minus3_30,
        GMT_Minus4_00,
        GMT_Minus5_00,
        GMT_Minus6_00,
        GMT_Minus7_00,
        GMT_Minus8_00,
        GMT_Minus9_00,
        GMT_Plus10_00,
        GMT_Plus10_30,
        GMT_Plus11_00,
        GMT_Plus12_00,
        GMT_Plus12_45,
        GMT_Plus13_00,
        GMT_Plus13_45,
        GMT_Plus14_00,
        GMT_Plus1_00,
        GMT_Plus2_00,
        GMT_Plus3_00,
        GMT_Plus3_30,
        GMT_Plus4_00,
        GMT_Plus4_30,
        GMT_Plus5_00,
        GMT_Plus5_30,
        GMT_Plus5_45,
        GMT_Plus6_00,
        GMT_Plus6_30,
        GMT_Plus7_00,
        GMT_Plus8_00,
        GMT_Plus9_00,
        GMT_Plus9_30,
        /// <summary>
        /// The number in each GMT_Zone name is not its value: counted on from GMT at 98, GMT_Zone37
        /// is 135 and GMT_Zone97 is 195.
        /// </summary>
        GMT_Zone37,
        GMT_Zone38,
        GMT_Zone39,
        GMT_Zone40,
        GMT_Zone41,
        GMT_Zone42,
        GMT_Zone43,
        GMT_Zone44,
        GMT_Zone45,
        GMT_Zone46,
        GMT_Zone47,
        GMT_Zone48,
        GMT_Zone49,
        GMT_Zone50,
        GMT_Zone51,
        GMT_Zone52,
        GMT_Zone53,
        GMT_Zone54,
        GMT_Zone55,
        GMT_Zone56,
        GMT_Zone57,
        GMT_Zone58,
        GMT_Zone59,
        GMT_Zone60,
        GMT_Zone61,
        GMT_Zone62,
        GMT_Zone63,
        GMT_Zone64,
        GMT_Zone65,
        GMT_Zone66,
        GMT_Zone67,
        GMT_Zone68,
        GMT_Zone69,
        GMT_Zone70,
        GMT_Zone71,
        GMT_Zone72,
        GMT_Zone73,
        GMT_Zone74,
        GMT_Zone75,
        GMT_Zone76,
        GMT_Zone77,
        GMT_Zone78,
        GMT_Zone79,
        GMT_Zone80,
        GMT_Zone81,
        GMT_Zone82,
        GMT_Zone83,
        GMT_Zone84,
        GMT_Zone85,
        GMT_Zone86,
        GMT_Zone87,
        GMT_Zone88,
        GMT_Zone89,
        GMT_Zone90,
        GMT_Zone91,
        GMT_Zone92,
        GMT_Zone93,
        GMT_Zone94,
        GMT_Zone95,
        GMT_Zone96,
        GMT_Zone97,
    }


    /// <summary>
    /// The numbered members rise from 10 to 6000 and all appear before the unnumbered ones.
    /// </summary>
    public enum CountisE43CTPrimary

    {
        /// <summary>
        /// Each value equals the primary current in amperes, so CT250 casts to 250.
        /// </summary>
        CT10 = 10,
        CT25 = 25,
        CT30 = 30,
        CT40 = 40,
        CT50 = 50,
        CT60 = 60,
        CT75 = 75,
        CT100 = 100,
        CT125 = 125,
        CT150 = 150,
        CT160 = 160,
        CT200 = 200,
        CT250 = 250,
        CT300 = 300,
        CT400 = 400,
        CT500 = 500,
        CT600 = 600,
        CT700 = 700,
        CT750 = 750,
        CT800 = 800,
        CT1000 = 1000,
        CT1200 = 1200,
        CT1250 = 1250,
        CT1500 = 1500,
        CT1600 = 1600,
        CT2000 = 2000,
        CT2500 = 2500,
        CT3000 = 3000,
        CT4000 = 4000,
        CT5000 = 5000,
        CT6000 = 6000,
        /// <summary>
        /// CTPrimary10 follows CT6000 and so takes 6001. It and every later name, through the _A
        /// forms ending with _800A at 6054, hold sequence numbers, so casting them does not give a
        /// current.
        /// </summary>
        CTPrimary10,
        CTPrimary100,
        CTPrimary1000,
        CTPrimary1200,
        CTPrimary125,
        CTPrimary1250,
        CTPrimary150,
        CTPrimary1500,
        CTPrimary160,
        CTPrimary1600,
        CTPrimary200,
        CTPrimary2000,
        CTPrimary25,
        CTPrimary250,
        CTPrimary2500,
        CTPrimary30,
        CTPrimary300,
        CTPrimary40,
        CTPrimary400,
        CTPrimary50,
        CTPrimary500,
        CTPrimary60,
        CTPrimary600,
        CTPrimary700,
        CTPrimary75,
        CTPrimary750,
        CTPrimary800,
        _1000A,
        _100A,
        _10A,
        _1200A,
        _1250A,
        _125A,
        _1500A,
        _150A,
        _1600A,
        _160A,
        _2000A,
        _200A,
        _2500A,
        _250A,
        _25A,
        _300A,
        _30A,
        _400A,
        _40A,
        _500A,
        _50A,
        _600A,
        _60A,
        _700A,
        _750A,
        _75A,
        _800A,
    }



    public enum B30EnergyLED
    {
        PositiveActiveEnergy = 0,
        NegativeActiveEnergy = 1,
        PositiveReactiveEnergy = 2,
        NegativeReactiveEnergy = 3,
        ApparentEnergy = 4,
        /// <summary>
        /// AC takes 5, just after ApparentEnergy, and the names after it run to RM at 9; none
        /// shares a value with the five numbered choices.
        /// </summary>
        AC,
        AP,
        RC,
        REACTIVE,
        RM,
    }

    public enum B30LoadLED
    {
        /// <summary>
        /// Load indexes are zero-based, so Load1 is 0 and Load4 is 3.
        /// </summary>
        Load1 = 0,
        Load2 = 1,
        Load3 = 2,
        Load4 = 3,
        /// <summary>
        /// 254 stands apart from the 0 to 3 load indexes; keep it so the two do not clash.
        /// </summary>
        SumOfAllLoad = 254,
    }

    /// <summary>
    /// An unset field of this type holds 0, which reads as Arithmetic.
    /// </summary>
    public enum B30ComputeMethodPower
    {
        Arithmetic = 0,
        Vector = 1
    }

    /// <summary>
    /// Defines the Criticality of component or module. There 3 levels :  "Information" , "Not Critical" and "Critical"
    /// </summary>
    /// <remarks> Defined in B30 but needed for BCMS</remarks>
    public enum B30Criticality
    {
        Information = 0,
        NotCritical = 1, 
        Critical = 2,
        /// <summary>
        /// Unnumbered, so EventGenerating is 3 and Low is 8. Code that compares levels by size sees
        /// all six as above Critical.
        /// </summary>
        EventGenerating,
        Informative,
        NotUsed,
        Warming,
        WarmingOff,
        Low,
    }

    /// <summary>
    /// nominal frequency
    /// </summary>
    public enum BCMSFrequencyOption
    {
        /// <summary>
        /// The value is the frequency in hertz.
        /// </summary>
        Freq50 = 50,
        Freq60 = 60
    }

    /// <summary>
    /// Zero-based: One is 0 and Two is 1, so the value is one less than the panel count it names.
    /// </summary>
    public enum BCMSNoPanelBoard
    {
        One = 0,
        Two = 1
    }

    /// <summary>
    /// Each value equals the number of main sets in its name, from 0 to 2.
    /// </summary>
    public enum BCMSCTOption
    {
        NoSetMainOption = 0,
        OneSetMainOption = 1,
        TwoSetMainOption = 2
    }

    /// <summary>
    /// SolidCoreCT is 0, so it is also the value of an unset field.
    /// </summary>
    public enum BCMSCTType
    {
        SolidCoreCT = 0,
        SplitCoreCT = 1
    }

    public enum BCMSCTNumber
    {
        /// <summary>
        /// CTNone is 0 and so is also the default of the type.
        /// </summary>
        CTNone = 0,
        /// <summary>
        /// The value is the count of CTs; 0 means none.
        /// </summary>
        CT12 = 12,
        CT18 = 18,
        CT24 = 24,
        CT30 = 30,
        CT36 = 36,
        CT42 = 42,
        CT48 = 48,
        CT54 = 54,
        CT60 = 60,
        CT66 = 66,
        CT72 = 72,
    }

    /// <summary>
    /// Numbered 0 to 3; an unset field reads as Basic.
    /// </summary>
    public enum BCMSVoltageOption
    {
        Basic = 0,
        OneVoltageToBothPanels = 1,
        TwoVoltageForEachPanel = 2,
        TwoSwitchedVoltageForEachPanel = 3,
    }
    
    /// <summary>
    /// Values are indexes, not the ranks in the names: Rank40 is 0 and Rank63 is 1.
    /// </summary>
    public enum B30RankNumber
    {
        Rank40 = 0,
        Rank63 = 1
    }

    public enum B30StateStatus
    {
        Deactivated = 0,
        Activated = 1,
        /// <summary>
        /// STATE_ACTIVE is 2 and State_Disabled 5. These spellings are separate members, so
        /// Activated and STATE_ACTIVE never compare equal.
        /// </summary>
        STATE_ACTIVE,
        STATE_INACTIVE,
        State_Active,
        State_Disabled,
    }

    public enum B30SynchroSource
    {
        InternalRTC = 0,
        ExternalInput = 1,
        ExternalCOmmunication = 2,
        TopSynchroMaster = 3,
        /// <summary>
        /// AC_Mains continues at 4 after TopSynchroMaster and UDC_Output_Relay ends at 17.
        /// INTERNAL, Internal, InternalClock and InternalRTC are four separate values.
        /// </summary>
        AC_Mains,
        DigitalInput3,
        External,
        FROM_LOCAL_NETWORK,
        INPUT_I1,
        INTERNAL,
        Inter,
        Internal,
        InternalClock,
        InternalWithAutoResync,
        L1,
        Net,
        Timeout,
        UDC_Output_Relay,
    }

    public enum CommunicationType
    {
        RS = 0,
        RF = 1,
        /// <summary>
        /// SERIAL_PORT is 2, Serial 3 and Wireless 4, kept apart from RS at 0 and RF at 1.
        /// </summary>
        SERIAL_PORT,
        Serial,
        Wireless,
    }

    public enum BaudRate
    {
        /// <summary>
        /// The value is the bit rate itself; 76800 is listed last but numbers do not depend on
        /// position.
        /// </summary>
        Baud1200 = 1200,
        Baud2400 = 2400,
        Baud4800 = 4800,
        Baud9600 = 9600,
        Baud19200 = 19200,
        Baud38400 = 38400,
        Baud57600 = 57600,
        Baud115200 = 115200,
        Baud76800 = 76800,
        /// <summary>
        /// B115200 is set to 115201 so it does not share 115200 with Baud115200. The names after it
        /// count on from there, so B19200 is 115202 and rate_9600 is 115243; none of them equals
        /// its bit rate.
        /// </summary>
        B115200 = 115201,
        B19200,
        B38400,
        B57600,
        B9600,
        BR115200bps,
        BR19200bps,
        BR38400bps,
        BR57600bps,
        BR9600bps,
        BaudRate115200,
        BaudRate19200,
        BaudRate38400,
        BaudRate57600,
        BaudRate76800,
        BaudRate9600,
        BaudRate_115200,
        BaudRate_19200,
        BaudRate_38400,
        BaudRate_57600,
        BaudRate_9600,
        _115200bps,
        _1200bps,
        _19200bps,
        _2400bps,
        _38400bps,
        _4800bps,
        _57600bps,
        _9600bps,
        b_115200,
        b_1200,
        b_19200,
        b_2400,
        b_38400,
        b_4800,
        b_57600,
        b_9600,
        rate_1200,
        rate_19200,
        rate_2400,
        rate_38400,
        rate_4800,
        rate_9600,
    }

    public enum CriticalityTHD
    {
        Information = 0,
        NotCritical = 1,
        Critical = 2,
        /// <summary>
        /// Alarm_CriticalityThreshold is 3, Tout_CriticalityThreshold 4 and
        /// Urgent_CriticalityThreshold 5, after the three numbered levels.
        /// </summary>
        Alarm_CriticalityThreshold,
        Tout_CriticalityThreshold,
        Urgent_CriticalityThreshold,
    }

    public enum COMModuleProtocolType
    {
        None = 0,
        BacnetIP = 1,
        BacnetMSTP = 2,
        Profibus = 3,
        Modbus = 4,
        /// <summary>
        /// BACnetIPV4 takes 5 and Modbus485 ends at 8. BACnetMSTP at 7 and BacnetMSTP at 2 differ
        /// only in letter case and are separate values.
        /// </summary>
        BACnetIPV4,
        BACnetMSTP,
        Modbus232,
        Modbus485,
    }
    public enum COMModuleProfile
    {
        Metering = 0,
        Monitoring = 1,
        /// <summary>
        /// Custom is 2 and Gasoline 3, after the two numbered profiles.
        /// </summary>
        Custom,
        Gasoline,
    }

    public enum COMModuleProfileType
    {
        /// <summary>
        /// Explicit numbers are serialized; appending is fine but renumbering breaks stored
        /// profiles.
        /// </summary>
        Empty = 0,
        Default = 1,
        ProfileNumberSelection = 2,
        CustomProfile = 3,
        SpecialFrame = 4,
        DirectAccess = 5,
        /// <summary>
        /// AccountingEnergy continues at 6 after DirectAccess and PowerQuality ends at 11. Being
        /// unnumbered, these values hang on their order, unlike the numbered members above.
        /// </summary>
        AccountingEnergy,
        CO2Records,
        Cost,
        EnergyEfficiency,
        ImperialUnits,
        PowerQuality,
    }
}
