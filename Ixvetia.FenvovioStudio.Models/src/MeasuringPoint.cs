using System; // System namespace
using System.Runtime.Serialization; // DataContract-related namespace
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define the measuring point.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(MeasuringPointDcs))]
    public abstract class MeasuringPoint : ValueProvider {
        /// <summary>
        /// Id of service.
        /// </summary>
        [DataMember]
        public string IdService {
            get { return _idService; }
            set {
                // Notification is raised only when the string reference or value changes, because
                // string comparison uses ordinal equality.
                if (_idService != value) {
                    _idService = value;
                    RaisePropertyChanged(() => IdService);
                }
            }
        }
        /// <summary>
        /// Id of profil.
        /// </summary>
        [DataMember]
        public string IdProfil {
            get { return _idProfil; }
            set {
                // Notification is raised only when the value actually changes.
                if (_idProfil != value) {
                    _idProfil = value;
                    RaisePropertyChanged(() => IdProfil);
                }
            }
        }

        string _idService;
        string _idProfil;

        /// <summary>
        /// Time of the real time pooling value.
        /// </summary>
        [DataMember]
        public TimeSpan PoolingRealTime { get; set; }

        /// <summary>
        /// Time of the historical pooling value.
        /// </summary>
        [DataMember]
        public TimeSpan PoolingHistoricalTime { get; set; }
        
        /// <summary>
        /// Behavior of the data.
        /// Expected historization or not.
        /// </summary>
        [DataMember]
        public TreatBehavior TreatBehavior { get; set; }

        /// <summary>
        /// Id of device associate to the measuring point.
        /// </summary>
        [DataMember]
        public string IdDevice { get; set; }

        /// <summary>
        /// Construct a new object <see cref="MeasuringPoint"/>.
        /// </summary>
        protected MeasuringPoint() {
            // Measuring points default to Historical treatment. The pooling intervals stay at
            // TimeSpan.Zero and IdDevice stays null.
            TreatBehavior = TreatBehavior.Historical;
        }

        /// <summary>
        /// Construct a new object <see cref="MeasuringPoint"/>.
        /// </summary>
        /// <param name="model">model</param>
        protected MeasuringPoint(MeasuringPoint model) {
            // The pooling intervals, treatment behavior and profil id are assigned here from the model.
            IdProfil = model.IdProfil;
            PoolingRealTime = model.PoolingRealTime;
            PoolingHistoricalTime = model.PoolingHistoricalTime;
            TreatBehavior = model.TreatBehavior;
        }
    }
}
