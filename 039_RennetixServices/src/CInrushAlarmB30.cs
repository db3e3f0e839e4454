/*
 * Describes an inrush alarm for one selected load, with startup and dropout delays. The
 * constructor creates a ValidationManager and fills AvailableLoadNumbers. InitializeValidation
 * adds 0–20000 range rules for the two delays after the base rules. The load list pairs each
 * LoadNumber with a numeric value and a string id built from the "LoadNumber_" prefix.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CInrushAlarmB30 : CAlarmB30
    {
        /// <summary>
        /// Prefix for load string ids; for example LoadNumber.Load2 gives "LoadNumber_Load2".
        /// </summary>
        private const string LoadNumberStr = "LoadNumber_";

        private LoadNumber m_load;
        private double m_startupDelay;
        private double m_dropoutDelay;
        private IList<EnumValue> m_availableLoadNumbers;


        public CInrushAlarmB30()
            : base()
        {
            ValidationManager = new ValidationManager();
            // Fills the selectable loads so the list is never null on a freshly built instance.
            AssignAvailableLoadNumbers();
        }

        #region public properties

        /// <summary>
        /// Holds the selected LoadNumber; nothing here checks it against AvailableLoadNumbers.
        /// </summary>
        [DataMember]
        public LoadNumber Load
        {
            get
            {
                return m_load;
            }
            set
            {
                m_load = value;
            }
        }

        [DataMember]
        public double StartupDelay
        {
            get
            {
                return m_startupDelay;
            }
            set
            {
                m_startupDelay = value;
            }
        }

        [DataMember]
        public double DropoutDelay
        {
            get
            {
                return m_dropoutDelay;
            }
            set
            {
                m_dropoutDelay = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableLoadNumbers
        {
            get
            {
                return m_availableLoadNumbers;
            }
            set
            {
                m_availableLoadNumbers = value;
            }
        }
        #endregion

        #region ICfgSectionContent methods

        
        /// <summary>
        /// Calls the base first, then adds the two delay ranges, so these rules end up alongside
        /// the base rules in the current manager.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => this.StartupDelay,
              new RangeValidator<double>(0f, 20000f), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            ValidationManager.SetRuleFor(() => this.DropoutDelay,
                new RangeValidator<double>(0f, 20000f), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
        }
        
        #endregion

        /// <summary>
        /// Public and not virtual, so callers can rebuild the list at any time, and each call
        /// replaces it. Unknown is listed first, with the value 4, ahead of Load1 to Load4 with 0
        /// to 3, so list position and Value differ: the first entry carries 4, the second 0.
        /// </summary>
        public void AssignAvailableLoadNumbers()
        {
            AvailableLoadNumbers = new List<EnumValue>();
            AvailableLoadNumbers.Add(new EnumValue() { Value = 4, EnumStringId = LoadNumberStr + LoadNumber.Unknown.ToString()});
            AvailableLoadNumbers.Add(new EnumValue() { Value = 0, EnumStringId = LoadNumberStr + LoadNumber.Load1.ToString() });
            AvailableLoadNumbers.Add(new EnumValue() { Value = 1, EnumStringId = LoadNumberStr + LoadNumber.Load2.ToString() });
            AvailableLoadNumbers.Add(new EnumValue() { Value = 2, EnumStringId = LoadNumberStr + LoadNumber.Load3.ToString() });
            AvailableLoadNumbers.Add(new EnumValue() { Value = 3, EnumStringId = LoadNumberStr + LoadNumber.Load4.ToString() });
        }
    }
}
