/*
 * Keeps a fluid's translations and tariffs, and SuppliersFluids wraps a list of fluids; both copy
 * constructors build new lists over the same element objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Fluid : BaseModel
    {
        /// <summary>
        /// One shared instance with empty lists, created when the type is first used.
        /// </summary>
        public static Fluid EmptyObject = new Fluid();

        public Fluid()
        {
            Translations = new List<Translation>();
            Tariffs = new List<Tariff>();
        }
        
        public Fluid(Fluid model) : base(model)
        {
            // The List constructor copies references only, so a Translation or Tariff edited
            // through the copy also changes in the source; model and its lists must not be null.
            Translations = new List<Translation>(model.Translations);
            Tariffs = new List<Tariff>(model.Tariffs);
        }


        /// <summary>
        /// Order makes the data contract serializer write Translations before Tariffs.
        /// </summary>
        [DataMember(Order = 0)]
        public List<Translation> Translations { get; set; }
        [DataMember(Order = 1)]
        public List<Tariff> Tariffs { get; set; }

        public override object Copy()
        {
            return new Fluid(this);
        }
    }

    [DataContract]
    public class SuppliersFluids
    {
        public SuppliersFluids()
        {
            Fluids = new List<Fluid>();
        }
        /// <summary>
        /// The new list holds the same Fluid objects as model's list.
        /// </summary>
        public SuppliersFluids(SuppliersFluids model)
        {
            Fluids = new List<Fluid>(model.Fluids);
        }

        [DataMember]
        public List<Fluid> Fluids { get; set; }
    }
}
