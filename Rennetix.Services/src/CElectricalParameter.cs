/*
 * Declares a set of electrical quantity and log identifiers and a lookup table from service
 * interface types to those identifiers. The static constructor fills the table once, before the
 * class is first used. It adds 26 entries covering the EN50160 logs, the EN50160 event curves and
 * the RCM events. Callers look up a service interface's Type in EnumToServiceDic to learn which
 * identifier belongs to it. Enum members with no table entry, such as the phase currents and
 * voltages, are never returned by that lookup.
 */
using System;
using System.Collections.Generic;
using Rennetix.Services.Quality;
using Rennetix.Services.Security;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContractAttribute]
    public static class CElectricalParameter
    {
        #region CElectricalParameter Members

        /// <summary>
        /// Members take implicit values in declaration order starting from 0 for None, so I1 is 1
        /// and V1 is 6. Inserting or reordering members renumbers every member after the change,
        /// which matters wherever these values are stored or sent as integers.
        /// </summary>
        public enum EELECTRICALPARAMETERS
        {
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
            RCMEventCurvesIpe,
            FREQUENCY,
            /// <summary>
            /// NONE is a separate member from None with its own value, so the two never compare
            /// equal.
            /// </summary>
            NONE,
            PF_NEGATIVE,
            PF_POSITIVE,
            PF_SUM,
            P_NEGATIVE_SUM,
            P_POSITIVE_SUM,
            P_SUM,
            Q_NEGATIVE_SUM,
            Q_POSITIVE_SUM,
            S_SUM,
            TEMPERATURE,
            THD_I1,
            THD_I2,
            THD_I3,
            THD_IN,
            THD_V1,
            THD_V2,
            THD_V3,
            THD_VN,
            VPhasePhase_L1_L2,
            VPhasePhase_L2_L3,
            VPhasePhase_L3_L1,

        }


        /// <summary>
        /// Keys are the interface types themselves, so a lookup must pass typeof of the interface.
        /// The Type of an implementing class is a different key and finds nothing.
        /// </summary>
        public static Dictionary<Type, EELECTRICALPARAMETERS> EnumToServiceDic;

        /// <summary>
        /// Runs once, before the first access to any static member. Dictionary.Add throws
        /// ArgumentException on a repeated key, so each interface may appear only once here. An
        /// exception thrown here surfaces as TypeInitializationException and leaves the type
        /// unusable for the rest of the process.
        /// </summary>
        static CElectricalParameter()
	    {
            EnumToServiceDic = new Dictionary<Type, EELECTRICALPARAMETERS>();
            EnumToServiceDic.Add(typeof(IEN50160LogFreq), EELECTRICALPARAMETERS.EN50160LogFreq);
            EnumToServiceDic.Add(typeof(IEN50160LogVarU), EELECTRICALPARAMETERS.EN50160LogVarU);
            EnumToServiceDic.Add(typeof(IEN50160LogVarV), EELECTRICALPARAMETERS.EN50160LogVarV);
            EnumToServiceDic.Add(typeof(IEN50160LogUnBalanceU), EELECTRICALPARAMETERS.EN50160LogUnBalanceU);
            EnumToServiceDic.Add(typeof(IEN50160LogUnBalanceV), EELECTRICALPARAMETERS.EN50160LogUnBalanceV);
            EnumToServiceDic.Add(typeof(IEN50160LogHarmoU), EELECTRICALPARAMETERS.EN50160LogHarmoU);
             EnumToServiceDic.Add(typeof(IEN50160LogHarmoV), EELECTRICALPARAMETERS.EN50160LogHarmoV);
             // The THD log types sit among the other log types. Insertion order has no effect on
             // lookups.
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


            // The three RCM event types map to the RCM members, which follow the EN50160 ones in
            // the enum.
            EnumToServiceDic.Add(typeof(IRCMEvent), EELECTRICALPARAMETERS.RCMEvent);
            EnumToServiceDic.Add(typeof(IRCMEventCurvesIdn), EELECTRICALPARAMETERS.RCMEventCurvesIdn);
            EnumToServiceDic.Add(typeof(IRCMEventCurvesIpe), EELECTRICALPARAMETERS.RCMEventCurvesIpe);
	    }

        #endregion
    }
}
