/*
 * An OPC measuring point holding a dead band and two correction coefficients. A new instance gets
 * coefficient A equal to 1 and B equal to 0. Copy clones through the copy constructor, and Accept
 * sends visitors to VisitMeasuringPointOPC.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
	[DataContract]
	public class MeasuringPointOPC : MeasuringPoint
	{

		#region Constructor
        public MeasuringPointOPC() :
            base()
        {
            CorrectionOfCoefficientA = 1;
        }

        /// <summary>
        /// Copies IdDevice and IdService explicitly, then the dead band and both coefficients.
        /// </summary>
        public MeasuringPointOPC(MeasuringPointOPC point) :
            base(point)
        {
            IdDevice = point.IdDevice;
            IdService = point.IdService;
            DeadBand = point.DeadBand;
            CorrectionOfCoefficientA = point.CorrectionOfCoefficientA;
            CorrectionOfCoefficientB = point.CorrectionOfCoefficientB;
        }

        #endregion

        #region Public properties
        [DataMember]
        public double DeadBand { get; set; }

		[DataMember]
        public double CorrectionOfCoefficientA { get; set; }

		[DataMember]
        public double CorrectionOfCoefficientB { get; set; }
        #endregion

        #region Public Methods
        public override object Copy()
        {
            return new MeasuringPointOPC(this);
        }

        public override object Accept(IValueProviderVisitor visitor, object parameters = null)
        {
            return visitor.VisitMeasuringPointOPC(this, parameters);
        }

        #endregion
    }
}
