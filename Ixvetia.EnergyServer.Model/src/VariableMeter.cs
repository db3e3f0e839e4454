/*
 * Meter variable with type code MET and no members of its own; copying relies on Variable and
 * returns a VariableMeter.
 */
using System;

using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class VariableMeter: Variable
    {
        public VariableMeter()
        {
            Type = VariableType.MET.ToString();
        }

        public VariableMeter(VariableMeter model) : base(model)
        { 
        }

        public override object Copy()
        {
            return new VariableMeter(this);
        }
    }
}
