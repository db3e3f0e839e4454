using System.ComponentModel.Design;

namespace Rennetix.Services
{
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
    }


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
    }



    public enum B30EnergyLED
    {
        PositiveActiveEnergy = 0,
        NegativeActiveEnergy = 1,
        PositiveReactiveEnergy = 2,
        NegativeReactiveEnergy = 3,
        ApparentEnergy = 4
    }

    public enum B30LoadLED
    {
        Load1 = 0,
        Load2 = 1,
        Load3 = 2,
        Load4 = 3,
        /// <summary>
        /// 254 stands apart from the 0 to 3 load indexes; keep it so the two do not clash.
        /// </summary>
        SumOfAllLoad = 254,
    }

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

    public enum BCMSNoPanelBoard
    {
        One = 0,
        Two = 1
    }

    public enum BCMSCTOption
    {
        NoSetMainOption = 0,
        OneSetMainOption = 1,
        TwoSetMainOption = 2
    }

    public enum BCMSCTType
    {
        SolidCoreCT = 0,
        SplitCoreCT = 1
    }

    public enum BCMSCTNumber
    {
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

    public enum BCMSVoltageOption
    {
        Basic = 0,
        OneVoltageToBothPanels = 1,
        TwoVoltageForEachPanel = 2,
        TwoSwitchedVoltageForEachPanel = 3,
    }
    
    public enum B30RankNumber
    {
        Rank40 = 0,
        Rank63 = 1
    }

    public enum B30StateStatus
    {
        Deactivated = 0,
        Activated = 1
    }

    public enum B30SynchroSource
    {
        InternalRTC = 0,
        ExternalInput = 1,
        ExternalCOmmunication = 2,
        TopSynchroMaster = 3
    }

    public enum CommunicationType
    {
        RS = 0,
        RF = 1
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
    }

    public enum CriticalityTHD
    {
        Information = 0,
        NotCritical = 1,
        Critical = 2
    }

    public enum COMModuleProtocolType
    {
        None = 0,
        BacnetIP = 1,
        BacnetMSTP = 2,
        Profibus = 3,
        Modbus = 4
    }
    public enum COMModuleProfile
    {
        Metering = 0,
        Monitoring = 1,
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
    }
}
