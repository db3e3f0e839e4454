using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models {
    /// <summary>
    /// Define the measure variable.
    /// </summary>
    [DataContract]
    public class Measure : Variable {
        /// <summary>
        /// Validate the value with scale
        /// </summary>
        [DataMember]
        public bool ScaleValidation {
            get {
                return _scaleValidation;
            }
            set {
                // Notification is raised only on an actual change, so setting the same value again
                // raises no PropertyChanged.
                if (value != _scaleValidation) {
                    _scaleValidation = value;
                    RaisePropertyChanged(() => ScaleValidation);
                }
            }
        }
        /// <summary>
        /// Scale minimum
        /// </summary>
        [DataMember]
        public double? Minimum {
            get {
                return _minimum;
            }
            set {
                // Comparison between nullable values treats null as equal only to null. Going from
                // null to 0 counts as a change and raises a notification.
                if (value != _minimum) {
                    _minimum = value;
                    RaisePropertyChanged(() => Minimum);
                }
            }
        }
        /// <summary>
        /// Scale maximum
        /// </summary>
        [DataMember]
        public double? Maximum {
            get {
                return _maximum;
            }
            set {
                // The setter does not check Minimum against Maximum, so any pair of values is
                // accepted.
                if (value != _maximum) {
                    _maximum = value;
                    RaisePropertyChanged(() => Maximum);
                }

            }
        }
        private bool _scaleValidation;
        private double? _minimum;
        private double? _maximum;
        /// <summary>
        /// This is an instance field rather than a const, so it is not visible as a static default.
        /// </summary>
        readonly bool DefaultScaleValidation = false;

        /// <summary>
        /// Construct a new object <see cref="Measure"/>.
        /// </summary>
        public Measure() {
            // Measures default to asynchronous, which differs from Digital, where Asynchronous is
            // false.
            Asynchronous = true;
            ScaleValidation = DefaultScaleValidation;
        }

        /// <summary>
        /// Construct a new object <see cref="Measure"/>.
        /// </summary>
        /// <param name="model">model</param>
        public Measure(Measure model): base(model) {
            // base(model) runs before this check.
            if (model != null) {
                ScaleValidation = model.ScaleValidation;
                Minimum = model.Minimum;
                Maximum = model.Maximum;
            }
        }

        /// <summary>
        /// Copy the current object
        /// </summary>
        public override object Copy() {
            return new Measure(this);
        }
    }
}
