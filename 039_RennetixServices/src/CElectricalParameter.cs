/*
 * Lists the electrical quantities as one enum and maps measurement interface types to matching
 * members. The static constructor fills that map once, before the class is first used. Only the 26
 * EN50160 and RCM members have an interface type. None through Hour have no entry, so a lookup can
 * never return them.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Rennetix.Services.Quality;
    using Rennetix.Services.Security;

    [DataContract]
    public static class CElectricalParameter
    {
        /// <summary>
        /// Electrical parameter enum
        /// </summary>
        public enum EELECTRICALPARAMETERS
        {
            /// <summary>
            /// Members are numbered by position: None is 0, I1 is 1, Hour is 30 and
            /// RCMEventCurvesIpe is 56. Inserting a member shifts every later number, so add new
            /// members at the end if the numbers are stored or sent anywhere.
            /// </summary>
            None,
            I1,
            I2,
            I3,
            IN,
            I,
            V1,
            V2,
            V3,
            U12,
            U23,
            U31,
            PPos,
            PNeg,
            QPos,
            QNeg,
            S,
            F,
            PowerFactorL,
            PowerFactorC,
            THDI1,
            THDI2,
            THDI3,
            THDIN,
            THDV1,
            THDV2,
            THDV3,
            THDU12,
            THDU23,
            THDU31,
            /// <summary>
            /// Hour is the last member with no type in EnumToServiceDic. Each of the 26 members
            /// after it has exactly one.
            /// </summary>
            Hour,
            EN50160LogFreq,
            EN50160LogVarU,
            EN50160LogVarV,
            EN50160LogUnBalanceV,
            EN50160LogHarmoU,
            EN50160LogHarmoV,
            EN50160LogInterHarmo,
            EN50160LogFlicker,
            EN50160Event,
            EN50160EventCurvesI1,
            EN50160EventCurvesI2,
            EN50160EventCurvesI3,
            EN50160EventCurvesIn,
            EN50160EventCurvesV1,
            EN50160EventCurvesV2,
            EN50160EventCurvesV3,
            EN50160EventCurvesVn,
            EN50160EventCurvesU12,
            EN50160EventCurvesU23,
            EN50160EventCurvesU31,
            EN50160LogTHDU,
            EN50160LogTHDV,
            EN50160LogUnBalanceU,
            RCMEvent,
            RCMEventCurvesIdn,
            RCMEventCurvesIpe
        }

        /// <summary>
        /// Convert Object to Enum object
        /// </summary>
        public static Dictionary<Type, EELECTRICALPARAMETERS> EnumToServiceDic;
        /// <summary>
        /// Keys are interface types compared exactly, so a lookup must use the interface itself.
        /// For example, typeof(IEN50160LogFreq) yields EN50160LogFreq, but the Type of a class
        /// implementing that interface finds no entry.
        /// </summary>
        static CElectricalParameter()
        {
            // Add throws on a duplicate key. Registering one interface twice would make this type
            // initializer fail, and every later use of the class would then throw.
            EnumToServiceDic = new Dictionary<Type, EELECTRICALPARAMETERS>();
            EnumToServiceDic.Add(typeof(IEN50160LogFreq), EELECTRICALPARAMETERS.EN50160LogFreq);
            EnumToServiceDic.Add(typeof(IEN50160LogVarU), EELECTRICALPARAMETERS.EN50160LogVarU);
            EnumToServiceDic.Add(typeof(IEN50160LogVarV), EELECTRICALPARAMETERS.EN50160LogVarV);
            // Entries do not follow enum order: EN50160LogUnBalanceU is declared near the end of
            // the enum. Order has no effect on lookups.
            EnumToServiceDic.Add(typeof(IEN50160LogUnBalanceU), EELECTRICALPARAMETERS.EN50160LogUnBalanceU);
            EnumToServiceDic.Add(typeof(IEN50160LogUnBalanceV), EELECTRICALPARAMETERS.EN50160LogUnBalanceV);
            EnumToServiceDic.Add(typeof(IEN50160LogHarmoU), EELECTRICALPARAMETERS.EN50160LogHarmoU);
            EnumToServiceDic.Add(typeof(IEN50160LogHarmoV), EELECTRICALPARAMETERS.EN50160LogHarmoV);
            EnumToServiceDic.Add(typeof(IEN50160LogTHDU), EELECTRICALPARAMETERS.EN50160LogTHDU);
            EnumToServiceDic.Add(typeof(IEN50160LogTHDV), EELECTRICALPARAMETERS.EN50160LogTHDV);
            EnumToServiceDic.Add(typeof(IEN50160LogInterHarmo), EELECTRICALPARAMETERS.EN50160LogInterHarmo);
            EnumToServiceDic.Add(typeof(IEN50160LogFlicker), EELECTRICALPARAMETERS.EN50160LogFlicker);
            EnumToServiceDic.Add(typeof(IEN50160Event), EELECTRICALPARAMETERS.EN50160Event);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesI1), EELECTRICALPARAMETERS.EN50160EventCurvesI1);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesI2), EELECTRICALPARAMETERS.EN50160EventCurvesI2);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesI3), EELECTRICALPARAMETERS.EN50160EventCurvesI3);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesIn), EELECTRICALPARAMETERS.EN50160EventCurvesIn);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesV1), EELECTRICALPARAMETERS.EN50160EventCurvesV1);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesV2), EELECTRICALPARAMETERS.EN50160EventCurvesV2);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesV3), EELECTRICALPARAMETERS.EN50160EventCurvesV3);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesVn), EELECTRICALPARAMETERS.EN50160EventCurvesVn);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesU12), EELECTRICALPARAMETERS.EN50160EventCurvesU12);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesU23), EELECTRICALPARAMETERS.EN50160EventCurvesU23);
            EnumToServiceDic.Add(typeof(IEN50160EventCurvesU31), EELECTRICALPARAMETERS.EN50160EventCurvesU31);
            EnumToServiceDic.Add(typeof(IRCMEvent), EELECTRICALPARAMETERS.RCMEvent);
            EnumToServiceDic.Add(typeof(IRCMEventCurvesIdn), EELECTRICALPARAMETERS.RCMEventCurvesIdn);
            EnumToServiceDic.Add(typeof(IRCMEventCurvesIpe), EELECTRICALPARAMETERS.RCMEventCurvesIpe);
        }
    }
}
