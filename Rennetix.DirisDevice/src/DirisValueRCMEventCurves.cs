using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Service;
using System;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Residual-current event curves read from fixed register addresses instead of addresses taken
    /// from configuration.
    /// </summary>
    public class DirisValueRCMEventCurves : DirisValueEventCurves
    {
        /// <summary>
        /// This constant is an Attribute for BeginDatePtrAttrib
        /// </summary>
        private const ushort BEGIN_DATE_PTR = 17408;

        /// <summary>
        /// This constant is an Attribute for CurveHeaderPtrAttrib
        /// </summary>
        private const ushort CURVE_HEADER_PTR = 17680;

        /// <summary>
        /// This constant is an Attribute for CurvePtrAttrib
        /// </summary>
        private const ushort CURVE_PTR = 17712;

        /// <summary>
        /// This constant is an Attribute for CurveDateCountPtrAttrib
        /// </summary>
        private const ushort RCM_CURVE_DATE_COUNT_PTR = 17424;

        /// <summary>
        /// This constant is an Attribute for BeginEvtCriterionPtrAttrib
        /// </summary>
        private const ushort BEGIN_EVT_CRITERION_PTR = 17664;

        public DirisValueRCMEventCurves()
            : base()
        {
            this.m_serviceValue = new CRCMEventCurves();
        }

        public override ushort BeginDatePtr
        {
            get { return BEGIN_DATE_PTR; }
        }

        public override ushort CurveHeaderPtr
        {
            get { return CURVE_HEADER_PTR; }
        }

        public override ushort CurvePtr
        {
            get { return CURVE_PTR; }
        }

        public override ushort CurveDateCountPtr
        {
            get { return RCM_CURVE_DATE_COUNT_PTR; }
        }

        public override ushort BeginEvtCriterionPtr
        {
            get { return BEGIN_EVT_CRITERION_PTR; }
        }

        /// <summary>
        /// The reference value is the unsigned 32-bit value starting at word 17 of the curve
        /// header, divided by 1000. For example, 1500 gives 1.5.
        /// </summary>
        protected override double ComputeRefFromType(CEventCurves.ECURVE_TYPE type, ushort[] regsCurveHdr)
        {
            double val = ModBusVariableConversion.UInt32ConversionTableToValue(regsCurveHdr.Skip(17).ToArray());

            val = val / 1000.0;
            return val;
        }
    }
}
