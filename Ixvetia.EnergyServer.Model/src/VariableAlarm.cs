/*
 * Alarm variable whose type code is ALM, carrying an edge flag and a trigger configuration. The
 * copy constructor lets Variable copy the shared fields, then copies the flag and deep-copies the
 * trigger through its own Copy.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class VariableAlarm : Variable
    {
        public VariableAlarm()
        {
            Type = VariableType.ALM.ToString(); 
        }

        public VariableAlarm(VariableAlarm model) : base(model)
        {
            if (model != null)
            {
                TriggerEdge = model.TriggerEdge;
                if (model.AlarmTrigger != null)
                {
                    // A trigger whose Copy returns null or another type leaves AlarmTrigger null.
                    AlarmTrigger = model.AlarmTrigger.Copy() as AlarmConfigurationTrigger;
                }
            }
        }

        [DataMember]
        public bool TriggerEdge { get; set; }

        [DataMember]
        public AlarmConfigurationTrigger AlarmTrigger { get; set; }

        public override object Copy()
        {
            return new VariableAlarm(this);
        }
    }
}
