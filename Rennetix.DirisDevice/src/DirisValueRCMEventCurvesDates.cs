using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueRCMEventCurvesDates : DirisValueEventCurvesDates
    {
        /// <summary>
        /// This constant is an Attribute for BeginDatePtrAttrib
        /// </summary>
        private static readonly ushort BEGIN_DATE_PTR = 17408;

        /// <summary>
        /// This must match BEGIN_DATE_PTR in DirisValueRCMEventCurves so dates and curves refer to
        /// the same records.
        /// </summary>
        public override ushort BeginDatePtr
        {
            get { return BEGIN_DATE_PTR; }
        }


        /// <summary>
        /// This constant is an Attribute for CurveDateCountPtrAttrib
        /// </summary>
        private static readonly ushort RCM_CURVE_DATE_COUNT_PTR = 17424;

        /// <summary>
        /// This must match RCM_CURVE_DATE_COUNT_PTR in DirisValueRCMEventCurves.
        /// </summary>
        public override ushort CurvesDatesCountPtr
        {
            get { return RCM_CURVE_DATE_COUNT_PTR; }
        }
    }
}
