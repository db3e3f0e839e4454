/*
 * Digital variable whose type code is DIG, with an optional trigger configuration and no edge
 * flag.
 */
using System;
using System.Runtime.Serialization; 

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class VariableDigital : Variable
    {
        public VariableDigital()
        {
            Type = VariableType.DIG.ToString();
        }

        public VariableDigital(VariableDigital model) : base(model)
        {
            // The trigger is duplicated only when both the model and its trigger are non-null;
            // otherwise AlarmTrigger stays null.
            if (model != null && model.AlarmTrigger != null)
            {
                AlarmTrigger = model.AlarmTrigger.Copy() as AlarmConfigurationTrigger;
            }
        }

        [DataMember]
        public AlarmConfigurationTrigger AlarmTrigger { get; set; }

        public override object Copy()
        {
            return new VariableDigital(this);
        }
    }
}
