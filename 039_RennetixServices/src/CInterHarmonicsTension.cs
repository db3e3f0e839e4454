/*
 * Holds an array of CU values and renders each one as a text line labelled with its index. The
 * unit is taken from the first element.
 */
namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContractAttribute()]
    public class CInterHarmonicsTension : CValue, IInterHarmonicsTension
    {
        [DataMemberAttribute()]
        public CU[] InterHarmoValues
        {
            get
            {
                return m_interHarmoValues;
            }
            set
            {
                m_interHarmoValues = value;
            }
        }

        private CU[] m_interHarmoValues;

        public CInterHarmonicsTension()
        {
            // Starts empty so Value and DefaultUnit return an empty string.
            this.m_interHarmoValues = new CU[0];
        }

        /// <param name="interHarmoValues"></param>
        public CInterHarmonicsTension(CU[] interHarmoValues)
        {
            // Stores the array as given. A null array leaves Value empty but makes DefaultUnit
            // throw, because only Value checks for null.
            this.m_interHarmoValues = interHarmoValues;
        }

        [XmlIgnoreAttribute()]
        public override string Value
        {
            get
            {
                string val = "";
                if (this.InterHarmoValues != null)
                {
                    // Index 0 produces "Vih[ 0]: " followed by that element's Value and a newline,
                    // so the text always ends with a newline. A null element throws here.
                    for (int i = 0; i < this.InterHarmoValues.Length; i++)
                    {
                        val += "Vih[ " + i + "]: " + this.InterHarmoValues[i].Value + "\n";
                    }
                }
                return val;
            }
        }
        
        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            // Format and provider are ignored.
            return this.Value;
        }

        [XmlIgnoreAttribute()]
        public override string DefaultUnit
        {
            get
            {
                // Takes the unit from the first element; an empty array gives an empty string.
                return this.m_interHarmoValues.Length > 0 ? this.m_interHarmoValues[0].DefaultUnit : string.Empty;
            }
        }
    }
}
