/*
 * Defines a variable with a key, a type code, unit, use, fluid, a disabled flag and a short label,
 * plus an optional measuring point that supplies its values. Its copy constructor chains to the
 * BaseModel copy constructor before copying its own members. The alarm, digital, measure and meter
 * subclasses extend that chain, and each Copy override returns a new instance of its own type.
 */
using Ixvetia.EnergyServer.Model;
using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class Variable : BaseModel
    {
        public Variable()
        {
            ValueProvider = null;
        }
 

        public Variable(Variable model) : base(model)
        {
            // A null model still goes to the base constructor first and then leaves every property
            // here at its default.
            if(model != null)
            { 
                Key = model.Key;
                Type = model.Type;
                Unit = model.Unit;
                Use = model.Use;
                Fluid = model.Fluid;
                Disabled = model.Disabled;
                ShortLabel = model.ShortLabel;
                if (model.ValueProvider != null)
                {
                    // Deep-copies the point through its virtual Copy so the two variables do not
                    // share it; if Copy returns null or a non-MeasuringPointRas, the as cast
                    // yields null.
                    ValueProvider = model.ValueProvider.Copy() as MeasuringPointRas;
                }
            } 
        }

        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// Holds a VariableType name as text, set by each subclass constructor through ToString(),
        /// for example "ANA" for a measure.
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public string Use { get; set; }

        [DataMember]
        public string Fluid { get; set; }

        [DataMember]
        public bool Disabled { get; set; }

        [DataMember]
        public string ShortLabel { get; set; }

        [DataMember]
        public MeasuringPointRas ValueProvider { get; set; }

        public override object Copy()
        {
            return new Variable(this);
        }
    }
}
