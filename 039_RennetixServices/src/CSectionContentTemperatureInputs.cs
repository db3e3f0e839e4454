/*
 * Extends CSectionContentIOB30 with a third list, for temperature inputs, and keeps the same
 * empty-text string overrides. Each of the three lists is exposed through a plain get/set property
 * marked as a data member.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Globalization;

    public class CSectionContentTemperatureInputs : CSectionContentIOB30
    {
        #region Local variables
        private IList<CfgInputOutputBase> m_temperatureInputs;
        #endregion

        #region Ctors
        /// <summary>
        /// The base constructor runs first, so Inputs, Outputs and TemperatureInputs all start as
        /// empty lists.
        /// </summary>
        public CSectionContentTemperatureInputs()
        {
            TemperatureInputs =new List<CfgInputOutputBase>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Available Temperature inputs
        /// </summary>
        [DataMember]
        public IList<CfgInputOutputBase> TemperatureInputs
        {
            get { return m_temperatureInputs; }
            set { m_temperatureInputs = value; }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Returns an empty string; the section has no single value.
        /// </summary>
        public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns Value whatever the format and provider, which here is empty text.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
