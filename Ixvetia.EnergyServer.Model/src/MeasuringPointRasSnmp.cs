/*
 * Adds an SNMP object identifier to the measuring point. The copy constructor reuses the base copy
 * for the shared fields, and Copy returns such a duplicate with OID included.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class MeasuringPointRasSnmp : MeasuringPointRas
    {

        public MeasuringPointRasSnmp() { }
        public MeasuringPointRasSnmp(MeasuringPointRasSnmp model)
            : base(model)
        {
            OID = model.OID;
        }

        [DataMember]
        public string OID { get; set; }

        public override object Copy()
        {
            return new MeasuringPointRasSnmp(this);
        }
    }
}
