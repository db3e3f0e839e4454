/*
 * Wraps a list of CBaseEvent records as a serialisable CValue exposed through ILastEvents. The
 * list starts empty and is handed out directly, so callers fill it in place or replace it through
 * the setter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Events;

namespace Rennetix.Services
{
    [DataContract()]
    public class CEvents : CValue, ILastEvents
    {
        #region déclaration des attributs
        private List<CBaseEvent> _events;
        #endregion

        #region constructeur
        public CEvents()
            : base()
        {
            _events = new List<CBaseEvent>();
        }
        #endregion

        #region Impolementation ILastEvents
        [DataMember()]
        public List<CBaseEvent> Events
        {
            get
            {
                return this._events;

            }
            set
            {
                _events = value;

            }
        }
        #endregion

        #region Implémentation IValue
        public override string Value
        {
            // List<T> does not override ToString, so this gives the list's type name rather than
            // the events. A null list set earlier makes it throw.
            get { return this.Events.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
        #endregion
    }
}
