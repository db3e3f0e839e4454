/*
 * Wraps a list of temperature entries as a CValue for data-contract serialization, exposing it
 * through Temperatures and giving fixed text for Value, ToFormattedString and DefaultUnit.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Rennetix.Services
{
    [DataContract]
    public class CTempratures : CValue, ITempratures
    {
        #region Variables
        /// <summary>
        /// Backs Temperatures; the getter returns this list itself, so changes made through it
        /// alter this object.
        /// </summary>
        private List<ITemprature> temperatures;
        #endregion

        #region Constructors
        public CTempratures()
        {
            // Starts empty; the setter can still assign null.
            temperatures = new List<ITemprature>();
        }
        #endregion

        #region Properties
        public override string Value 
        {
            // Gives the list's type name, not the temperatures.
            get { return temperatures.ToString(); }
        }
        /// <summary>
        /// Format and provider are ignored, so no number formatting reaches the temperatures.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return ""; }
        }
        [DataMember]
        public List<ITemprature> Temperatures
        {
            get { return temperatures ; }
            set { temperatures= value; }
        }
        #endregion
    }
}
