/*
 * A Variable for meters, with an optional minimum and maximum; a null bound means none is set. New
 * instances are created with Asynchronous set to true, and Copy clones through the copy
 * constructor.
 */
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Meter : Variable
    {
        private double? _minimum;
        private double? _maximum;

        #region Constructor
        public Meter()
            : base()
        {
            Asynchronous = true;
        }

        /// <summary>
        /// The null check covers only this class's bounds. A null model still goes to the base
        /// constructor, and if it does not throw, both bounds stay null.
        /// </summary>
        public Meter(Meter model)
            : base(model)
        {
            if (model != null)
            {
                Minimum = model.Minimum;
                Maximum = model.Maximum;
            }
        }
        #endregion

        #region Public properties
        [DataMember]
        public double? Minimum
        {
            get { return _minimum; }
            set { SetProperty(ref _minimum, value, () => Minimum); }
        }

        [DataMember]
        public double? Maximum
        {
            get { return _maximum; }
            set { SetProperty(ref _maximum, value, () => Maximum); }
        }

        #endregion

        #region Public Method
        public override object Copy()
        {
            return new Meter(this);
        }
        #endregion
    }
}
