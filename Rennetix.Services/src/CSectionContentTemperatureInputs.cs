/*
 * Extends the B30 input and output section with a list of temperature inputs that starts empty.
 * Its value, unit and formatted text are all empty strings.
 */
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    public class CSectionContentTemperatureInputs : CSectionContentIOB30
    {
        public CSectionContentTemperatureInputs()
        {
            TemperatureInputs =new List<CfgInputOutputBase>();
        }

        /// <summary>
        /// Holds CfgInputOutputBase entries; a new instance holds none.
        /// </summary>
        [DataMember]
        public IList<CfgInputOutputBase> TemperatureInputs { get; set; }

        #region IValue Members

        public override string Value
        {
            get
            {
                string strUnit = string.Empty;
                return strUnit.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
