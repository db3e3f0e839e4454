/*
 * Holds one flat set of integer settings for several numbered algorithms, each a serializable
 * auto-property that callers read or assign directly. The class ties none of the settings
 * together: no setter checks a range, InitializeValidation adds nothing to the base class, and the
 * value-style members report empty text. A caller reaching it through any of its implemented setup
 * interfaces works on this one instance and its fields.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// The DataContractSerializer writes only members marked DataMember; every setting below
    /// carries the mark, while Value, DefaultUnit and the formatting method are computed and not
    /// stored.
    /// </summary>
    [DataContract]
    public class CSectionContentAFD : CCfgSectionContentBase, Rennetix.Services.Setup.ICfgSectionContentStrongDetectionAFD, ICfgSectionAFD,
    Rennetix.Services.Setup.ICfgSectionContentLightDetectionAFD
    {
        /// <summary>
        /// Nothing is set here, so every setting starts at 0 until assigned; the
        /// DataContractSerializer does not run constructors, and members absent from its input keep
        /// that 0 as well.
        /// </summary>
        public CSectionContentAFD()
        {
        }

        /// <summary>
        /// 1.1.1
        /// </summary>
        [DataMember]
        public int L2Algo1D1DetectionThresholdPoint1
        {
            // Plain int auto-property: any value, zero or negative included, is stored as given.
            // Its name is also its DataMember element name, so renaming it changes what the
            // serializer writes and reads, and data written under the old name no longer maps to
            // it.
            get;
            set;
        }

        /// <summary>
        /// 1.1.2
        /// </summary>
        [DataMember]
        public int L2Algo1D1CurrentPoint1
        {
            // Each DetectionThreshold point in the D1 and D2 sets has a CurrentPoint with the same
            // number; the two are stored independently and never checked against each other.
            get;
            set;
        }

        /// <summary>
        /// 1.1.3
        /// </summary>
        [DataMember]
        public int L2Algo1D1DetectionThresholdPoint2
        {
            get;
            set;
        }

        /// <summary>
        /// 1.1.4
        /// </summary>
        [DataMember]
        public int L2Algo1D1CurrentPoint2
        {
            get;
            set;
        }

        /// <summary>
        /// 1.1.5
        /// </summary>
        [DataMember]
        public int L2Algo1D2DetectionThresholdPoint1
        {
            // The D2 settings repeat the four D1 names as separate fields, so changing a D1 value
            // leaves its D2 namesake untouched.
            get;
            set;
        }

        /// <summary>
        /// 1.1.6
        /// </summary>
        [DataMember]
        public int L2Algo1D2CurrentPoint1
        {
            get;
            set;
        }

        /// <summary>
        /// 1.1.7
        /// </summary>
        [DataMember]
        public int L2Algo1D2DetectionThresholdPoint2
        {
            get;
            set;
        }

        /// <summary>
        /// 1.1.8
        /// </summary>
        [DataMember]
        public int L2Algo1D2CurrentPoint2
        {
            get;
            set;
        }

        /// <summary>
        /// 1.1.9
        /// </summary>
        [DataMember]
        public int L2Algo1MinValueInhibitionThreshold
        {
            // The three MinValue settings of Algo1 are independent ints; no ordering between the
            // thresholds and the buffer number is enforced here.
            get;
            set;
        }
        /// <summary>
        /// 1.1.10
        /// </summary>
        [DataMember]
        public int L2Algo1MinValueInhibitionBufferNumber
        {
            get;
            set;
        }
        /// <summary>
        /// 1.1.11
        /// </summary>
        [DataMember]
        public int L2Algo1MinValueAfterMaxInhibitionThreshold
        {
            get;
            set;
        }



        /// <summary>
        /// 1.2.2
        /// </summary>
        [DataMember]
        public int L2Algo2AlgorithmMultiplierCoefficient
        {
            // Algo2, Algo3 and Algo4 each carry the same six suffixes, MultiplierCoefficient,
            // CheckedBufferNumber, UpperBufferNumber, ModeNormalMaxThreshold, VarMinValue and
            // MinThreshold. Only Algo2 also has ModeULDuration. A setting added to one group must
            // be added to the others by hand if they are meant to stay alike.
            get;
            set;
        }
        /// <summary>
        /// 1.2.3
        /// </summary>
        [DataMember]
        public int L2Algo2AlgorithmCheckedBufferNumber
        {
            get;
            set;
        }
        /// <summary>
        /// 1.2.4
        /// </summary>
        [DataMember]
        public int L2Algo2AlgorithmUpperBufferNumber
        {
            // No check ties UpperBufferNumber to CheckedBufferNumber, so an upper count below the
            // checked count is accepted as is.
            get;
            set;
        }
        /// <summary>
        /// 1.2.5
        /// </summary>
        [DataMember]
        public int L2Algo2AlgorithmModeNormalMaxThreshold
        {
            get;
            set;
        }
        /// <summary>
        /// 1.2.6
        /// </summary>
        [DataMember]
        public int L2Algo2VarMinValue
        {
            get;
            set;
        }
        /// <summary>
        /// 1.2.7
        /// </summary>
        [DataMember]
        public int L2Algo2AlgorithmMinThreshold
        {
            get;
            set;
        }
        /// <summary>
        /// 1.2.8
        /// </summary>
        [DataMember]
        public int L2Algo2AlgorithmModeULDuration
        {
            get;
            set;
        }


        /// <summary>
        /// 1.3
        /// </summary>
        [DataMember]
        public int L3Algo24ITDiffbetweenAlgo12
        {
            get;
            set;
        }
        /// <summary>
        /// 1.4
        /// </summary>
        [DataMember]
        public int L3Algo24ForceVarianceStartupAfterAlgo1
        {
            get;
            set;
        }


        /// <summary>
        /// 2.2.2
        /// </summary>
        [DataMember]
        public int L2Algo3AlgorithmMultiplierCoefficient
        {
            // Algo3 mirrors the Algo2 group minus ModeULDuration; its fields are separate, so
            // setting one never changes its Algo2 counterpart.
            get;
            set;
        }
        /// <summary>
        /// 2.2.3
        /// </summary>
        [DataMember]
        public int L2Algo3AlgorithmCheckedBufferNumber
        {
            get;
            set;
        }
        /// <summary>
        /// 2.2.4
        /// </summary>
        [DataMember]
        public int L2Algo3AlgorithmUpperBufferNumber
        {
            get;
            set;
        }
        /// <summary>
        /// 2.2.5
        /// </summary>
        [DataMember]
        public int L2Algo3AlgorithmModeNormalMaxThreshold
        {
            get;
            set;
        }
        /// <summary>
        /// 2.2.6
        /// </summary>
        [DataMember]
        public int L2Algo3VarMinValue
        {
            get;
            set;
        }
        /// <summary>
        /// 2.2.7
        /// </summary>
        [DataMember]
        public int L2Algo3AlgorithmMinThreshold
        {
            get;
            set;
        }



        /// <summary>
        /// 3.2.2
        /// </summary>
        [DataMember]
        public int L2Algo4AlgorithmMultiplierCoefficient
        {
            get;
            set;
        }
        /// <summary>
        /// 3.2.3
        /// </summary>
        [DataMember]
        public int L2Algo4AlgorithmCheckedBufferNumber
        {
            get;
            set;
        }
        /// <summary>
        /// 3.2.4
        /// </summary>
        [DataMember]
        public int L2Algo4AlgorithmUpperBufferNumber
        {
            get;
            set;
        }
        /// <summary>
        /// 3.2.5
        /// </summary>
        [DataMember]
        public int L2Algo4AlgorithmModeNormalMaxThreshold
        {
            get;
            set;
        }
        /// <summary>
        /// 3.2.6
        /// </summary>
        [DataMember]
        public int L2Algo4VarMinValue
        {
            get;
            set;
        }
        /// <summary>
        /// 3.2.7
        /// </summary>
        [DataMember]
        public int L2Algo4AlgorithmMinThreshold
        {
            get;
            set;
        }



        /// <summary>
        /// 3.3
        /// </summary>
        [DataMember]
        public int L25Algo4ReconfirmAfterXIT
        {
            // The two L25Algo4 settings are standalone ints linked to the Algo4 group only by
            // name; nothing in this class reads them together.
            get;
            set;
        }
        /// <summary>
        /// 3.4
        /// </summary>
        [DataMember]
        public int L25Algo4ReconfirmThreshold
        {
            get;
            set;
        }



        /// <summary>
        /// 4.1.1 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo1NullCurrentLowTreshold
        {
            // The low and high current thresholds are stored independently, so a low value above
            // the high one is accepted unchanged.
            get;
            set;
        }
        /// <summary>
        /// 4.1.2 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo1CurrentHighTreshold
        {
            get;
            set;
        }


        /// <summary>
        /// 4.2.1 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo24CurrentLowTreshold
        {
            // The same holds for the Algo24 pair: nothing keeps the low threshold below the high
            // one.
            get;
            set;
        }
        /// <summary>
        /// 4.2.2 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo24CurrentHighTreshold
        {
            get;
            set;
        }


        /// <summary>
        /// 5.1 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo1BufferNumberAfterSwitchOpening
        {
            // Switch-opening and switch-closing buffer counts exist once for Algo1 and once for
            // Algo24, giving four separate fields with no shared value.
            get;
            set;
        }


        /// <summary>
        /// 5.2 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo24BufferNumberAfterSwitchOpening
        {
            get;
            set;
        }


        /// <summary>
        /// 6.1 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo1BufferNumberAfterSwitchClosing
        {
            get;
            set;
        }


        /// <summary>
        /// 6.2 In system use.
        /// </summary>
        [DataMember]
        public int L3Algo24BufferNumberAfterSwitchClosing
        {
            get;
            set;
        }

        /// <summary>
        /// 7.1
        /// </summary>
        [DataMember]
        public int L0BeFMinVar256
        {
            // The L0 settings are plain ints like the rest, so settings whose names mention ratios
            // or alphas can hold whole numbers only, never a fraction.
            get;
            set;
        }


        /// <summary>
        /// 7.2
        /// </summary>
        [DataMember]
        public int L0BeFMaxMinRatioVar256
        {
            get;
            set;
        }


        /// <summary>
        /// 7.3
        /// </summary>
        [DataMember]
        public int L0AfFMinEline
        {
            get;
            set;
        }


        /// <summary>
        /// 7.4 
        /// </summary>
        [DataMember]
        public int L0AfFConfirmationNb
        {
            get;
            set;
        }


        /// <summary>
        /// 7.5
        /// </summary>
        [DataMember]
        public int L0AfFDigitLineEquiv
        {
            get;
            set;
        }


        /// <summary>
        /// 7.6
        /// </summary>
        [DataMember]
        public int L0AfFAnalysisDuration
        {
            get;
            set;
        }


        /// <summary>
        /// 7.7
        /// </summary>
        [DataMember]
        public int L0FAlphaForHighF
        {
            get;
            set;
        }


        /// <summary>
        /// 7.8
        /// </summary>
        [DataMember]
        public int L0FAlphaForLowF
        {
            get;
            set;
        }

        /// <summary>
        /// 7.9
        /// </summary>
        [DataMember]
        public int L0AfFFixF
        {
            get;
            set;
        }
        /// <summary>
        /// 7.10
        /// </summary>
        [DataMember]
        public int AlgorithmActivation
        {
            // The class never reads AlgorithmActivation or any other setting; it only stores and
            // serializes them.
            get;
            set;
        }

        /// <summary>
        /// Only defers to the base class, so no validation rules for these settings are added
        /// beyond what the base registers; range checks for them would belong here.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        public override string Value
        {
            get
            {
                // Value is always empty, because strValue starts empty and String.ToString with a
                // provider returns that same string, so none of the settings appear through Value.
                string strValue = string.Empty;
                return strValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        /// <summary>
        /// None of the settings has a unit, so the empty string is returned.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
