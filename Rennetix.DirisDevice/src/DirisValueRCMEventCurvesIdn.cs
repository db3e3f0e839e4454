/*
 * An RCM event-curve value whose headers, after base mapping, always get exponent 0 and unit "A".
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueRCMEventCurvesIdn : DirisValueRCMEventCurves
    {
        public DirisValueRCMEventCurvesIdn()
            : base()
        {

        }
        protected override void MapHeader(ushort[] frame, CCurve curve)
        {

            // The base runs first, so the two assignments below override what it set.
            base.MapHeader(frame, curve);
            curve.Exp = 0;
            curve.Unit = "A";

        }
    }
}
