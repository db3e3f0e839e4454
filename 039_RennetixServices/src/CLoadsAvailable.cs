/*
 * Wraps a list of per-load availability entries, serialized through the LoadsAvailable member. The
 * list starts empty and can be replaced as a whole through the setter. Value and ToFormattedString
 * return the text of the list object's own ToString call, without going through the entries. No
 * unit is reported.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace Rennetix.Services
{
    /// <summary>
    /// Impelemenation of a container for Loads Availabilty.
    /// </summary>
    [DataContract]
    public class CLoadsAvailable : CValue, Metrology.ILoadsAvailable
    {

        List<ILoadAvailable> loadsAvailable;

        public CLoadsAvailable()
        {
            // Created empty here so that LoadsAvailable and Value have a list to work on before
            // any setter call.
            this.loadsAvailable = new List<ILoadAvailable>();
        }

        #region ILoadsAvailable Members

        public override string Value
        {
            get { return this.loadsAvailable.ToString(); }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        /// <summary>
        /// Returns the List of ILoadAvailable
        /// </summary>
        [DataMember]
        public List<ILoadAvailable> LoadsAvailable
        {
            get
            {
                return this.loadsAvailable;
            }
            set
            {
                this.loadsAvailable = value;
            }
        }

        #endregion
    }
}
