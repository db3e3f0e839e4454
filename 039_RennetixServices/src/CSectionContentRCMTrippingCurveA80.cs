/*
 * Serializable configuration section for an RCM tripping curve, serving both the Idn and Ipe
 * tripping-curve interfaces with one set of members: a list of curve points, a point count and a
 * hysteresis. InitializeValidation adds range rules after the base setup, for the count with
 * bounds 1 and 6 and for the hysteresis with bounds 0 and 99. The point list itself gets no rule,
 * and Value is always empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentRCMTrippingCurveA80 : CCfgSectionContentBase, ICfgSectionContentRCMIdnTrippingCurve, ICfgSectionContentRCMIpeTrippingCurve
	{
        #region Constructor

        public CSectionContentRCMTrippingCurveA80()
        {
            ValidationManager validationManager = new ValidationManager();
            // The point list starts empty, while NumberOfPoints starts at 0, below the count
            // rule's lower bound of 1, until a count is set.
            CurvePoints = new List<CRCMTrippingCurvePointA80>();
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
                      
            // The count rule checks only the NumberOfPoints value; nothing here compares it with
            // the number of entries in CurvePoints, so the two can differ, for example a count of
            // 3 with 5 points.
            ValidationManager.SetRuleFor<int>(
                () => NumberOfPoints,
                new RangeValidator<int>(
                    1, 6),
                "RCMNumberOfPointsRangeValidation",
                (new int[] { 1, 6 }).Select(i => i.ToString()).ToList());
            ValidationManager.SetRuleFor<int>(
                () => TrippingCurveHysteresis,
                new RangeValidator<int>(
                    0, 99),
                "RCMTrippingCurveHysteresisRangeValidation",
                (new int[] {0, 99 }).Select(i => i.ToString()).ToList());
        }

        #endregion

        #region ICfgSectionContentRCMTrippingCurve Members

        /// <summary>
        /// CurvePoints
        /// </summary>
        [DataMember]
        public List<CRCMTrippingCurvePointA80> CurvePoints
        {
            get;
            set;
        }

        /// <summary>
        /// NumberOfPoints
        /// </summary>
        [DataMember]
        public int NumberOfPoints
        {
            get;
            set;
        }

        /// <summary>
        /// TrippingCurveHysteresis
        /// </summary>
        [DataMember]
        public int TrippingCurveHysteresis
        {
            get;
            set;
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            get
            {
                string sResult = string.Empty;
                return sResult.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        #endregion

        public override string DefaultUnit { get { return ""; } }
    }
}
