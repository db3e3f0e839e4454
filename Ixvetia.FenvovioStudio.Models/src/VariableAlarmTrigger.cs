/*
 * Defines the abstract base of alarm triggers and its two concrete kinds: AlarmComTrigger, which
 * has no data, and AlarmTrigger, which holds an activation direction and an alarm id. Each
 * subclass routes Accept to its own visitor method, and the base lists its subtypes for the data
 * contract serializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    [KnownType("GetKnownTypes")]
    public abstract class AlarmConfigurationTrigger
    {
        /// <summary>
        /// Computed once when the type is initialized and handed out by GetKnownTypes, the method
        /// the KnownType attribute names.
        /// </summary>
        private static IList<Type> s_knownsTypes = Ixvetia.Common.Misc.Extensions.TypeExtension.GetKnownTypes(typeof(AlarmConfigurationTrigger));

        public abstract object Copy();

        /// <summary>
        /// The base returns null; both subclasses override this with a call to their own visitor
        /// method.
        /// </summary>
        public virtual object Accept(IAlarmConfigurationTriggerVisitor visitor, object param)
        {
            return null;
        }

        /// <summary>
        /// Calling Accept(visitor) binds to this overload, which passes a null param and reaches
        /// the subclass override through virtual dispatch; for an AlarmTrigger it ends in
        /// VisitAlarmTrigger(this, null).
        /// </summary>
        public virtual object Accept(IAlarmConfigurationTriggerVisitor visitor)
        {
            return this.Accept(visitor, null);
        }

        public static IEnumerable<Type> GetKnownTypes()
        {
            return s_knownsTypes;
        }
    }

    [DataContract]
    public class AlarmComTrigger : AlarmConfigurationTrigger
    {
        public override object Accept(IAlarmConfigurationTriggerVisitor visitor, object param = null)
        {
            return visitor.VisitAlarmComTrigger(this, param);
        }

        /// <summary>
        /// The trigger has no state, so a new empty instance is a full copy.
        /// </summary>
        public override object Copy()
        {
            return new AlarmComTrigger();
        }
    }

    [DataContract]
    public class AlarmTrigger : AlarmConfigurationTrigger
    {
        private ActivationOnExceed _activationOn;
        private string _idAlarm;

        /// <summary>
        /// A new trigger activates on Downer with an empty alarm id.
        /// </summary>
        public AlarmTrigger()
        {
            ActivationOn = ActivationOnExceed.Downer;
            IdAlarm = string.Empty;
        }

        /// <summary>
        /// model must not be null; both values are copied by plain assignment.
        /// </summary>
        public AlarmTrigger(AlarmTrigger model)
        {
            ActivationOn = model.ActivationOn;
            IdAlarm = model.IdAlarm;
        }

        /// <summary>
        /// [ActivationOn]
        /// On which threshold exceed that action as to be executed.
        /// </summary>
        [DataMember]
        public ActivationOnExceed ActivationOn
        {
            get
            {
                return _activationOn;
            }

            // Unlike the BaseModel properties, this setter raises no change notice; the equality
            // check only skips a redundant write.
            set
            {
                if (value != _activationOn)
                {
                    _activationOn = value;
                }
            }
        }

        [DataMember]
        public string IdAlarm
        {
            get { return _idAlarm; }
            set { _idAlarm = value; }
        }

        public override object Accept(IAlarmConfigurationTriggerVisitor visitor, object param = null)
        {
            return visitor.VisitAlarmTrigger(this, param);
        }

        public override object Copy()
        {
            return new AlarmTrigger(this);
        }
    }
}
