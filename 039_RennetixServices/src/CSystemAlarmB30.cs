/*
 * Configures a system alarm: the selected alarm type plus startup and dropout delays, all
 * serialized as data members. The constructor creates a fresh validation manager and fills the
 * list of selectable alarm types. InitializeValidation then adds range rules for both delays after
 * the base class registers its own rules.
 */
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemAlarmB30 : CAlarmB30
    {
        /// <summary>
        /// Prefix for the choice string ids; each id is this prefix joined to the enum member name,
        /// for example SystemAlarmType_NetRotation.
        /// </summary>
        private const string SystemAlarmTypeStr = "SystemAlarmType_";

        private SystemAlarmType alarmType;
        private double startupDelay;
        private double dropoutDelay;
        public CSystemAlarmB30()
        {
            // Gives each alarm its own manager, and InitializeValidation adds its delay rules
            // through the ValidationManager property.
            ValidationManager = new ValidationManager();
            AssignAvailableSystemAlarms();
        }
        [DataMember]
        public SystemAlarmType AlarmType
        {
            get { return alarmType; }
            set { alarmType = value; }
        }
        [DataMember]
        public double StartupDelay
        {
            get { return startupDelay; }
            set { startupDelay = value; }
        }
        [DataMember]
        public double DropoutDelay
        {
            get { return dropoutDelay; }
            set { dropoutDelay = value; }
        }
        /// <summary>
        /// Choices offered for AlarmType, serialized together with the selection.
        /// </summary>
        private IList<EnumValue> availableSystemAlarms;
        /// <summary>
        /// Gets or sets the available system alarms.
        /// </summary>
        /// <value>The available system alarms.</value>
        [DataMember]
        public IList<EnumValue> AvailableSystemAlarms
        {
            get { return availableSystemAlarms; }
            set { availableSystemAlarms = value; }
        }
        #region IDiris Members
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // StartupDelay is checked against 0 to 20000, and the same bounds are passed again as
            // strings next to the message key; the property setter itself accepts any double.
            ValidationManager.SetRuleFor(() => StartupDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmStartupDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
            // DropoutDelay uses the same 0 to 20000 range as StartupDelay.
            ValidationManager.SetRuleFor(() => DropoutDelay, new RangeValidator<double>(0.0, 20000.0), "DirisDeviceAlarmDropoutDelayRangeValidation", new List<string>() { 0.ToString(), 20000.ToString() });
        }
        #endregion

        /// <summary>
        /// Builds a new list on each call, so calling this again replaces the entries instead of
        /// duplicating them. The five choices appear in this order, with None first.
        /// </summary>
        public void AssignAvailableSystemAlarms()
        {
            this.AvailableSystemAlarms = new List<EnumValue>();
            this.AvailableSystemAlarms.Add(new EnumValue { Value = (int)SystemAlarmType.None, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.None.ToString() });
            this.AvailableSystemAlarms.Add(new EnumValue { Value = (int)SystemAlarmType.NetRotation, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.NetRotation.ToString() });
            this.AvailableSystemAlarms.Add(new EnumValue { Value = (int)SystemAlarmType.VIAssociation, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.VIAssociation.ToString() });
            this.AvailableSystemAlarms.Add(new EnumValue { Value = (int)SystemAlarmType.CTDisconnected, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CTDisconnected.ToString() });
            this.AvailableSystemAlarms.Add(new EnumValue { Value = (int)SystemAlarmType.BadCTPrim, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.BadCTPrim.ToString() });
        }
    }
}
