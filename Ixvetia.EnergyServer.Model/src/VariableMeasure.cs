/*
 * Analog measurement variable with type code ANA and no members of its own, so its copy
 * constructor relies entirely on the Variable copy and Copy returns a VariableMeasure.
 */
using Ixvetia.EnergyServer.Model;
using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class VariableMeasure: Variable
    {
        public VariableMeasure()
        {
            Type = VariableType.ANA.ToString();
        }

        public VariableMeasure(VariableMeasure model) : base(model)
        { 
        }

        public override object Copy()
        {
            return new VariableMeasure(this);
        }

    }
}
