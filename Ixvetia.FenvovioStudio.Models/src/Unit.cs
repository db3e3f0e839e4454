/*
 * Keeps a unit's symbol and Origin; a new unit starts with Origin.None and an empty symbol.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Unit : BaseModel
    {
        /// <summary>
        /// Unlike a new Unit, whose symbol is empty, EmptyObject carries the symbol "None" and an
        /// empty Id.
        /// </summary>
        public static Unit EmptyObject = new Unit { Id = string.Empty, Symbol = "None", Name = string.Empty };

        public Unit() 
        {
            Origin = Origin.None;
            Symbol = string.Empty;
        }

        public Unit(Unit model) : base(model)
        {
            Symbol = model.Symbol;
            Origin = model.Origin;
        }

        [DataMember]
        public string Symbol { get; set; }

        [DataMember]
        public Origin Origin { get; set; }

        public override object Copy()
        {
            return new Unit(this);
        }
    }
}
