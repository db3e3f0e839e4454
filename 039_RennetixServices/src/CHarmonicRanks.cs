/*
 * Holds harmonic ranks as a dictionary that maps a ushort rank to a percentage, and renders them
 * as text with one line per entry and a "%" suffix. The dictionary is the only state.
 * HarmonicsInPercent is its one serialized member, while Value and DefaultUnit are marked
 * XmlIgnore and are worked out on each read. ToFormattedString ignores its format and provider and
 * returns the same text as Value.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{    
    /// <summary>
    /// Implements the container for HarmonicRanks
    /// </summary>
    [DataContract]
    public class CHarmonicRanks : CValue, IHarmonicRanks
    {
        #region Constructors

        public CHarmonicRanks()
        {
            // Starts with an empty dictionary, so Value returns "" instead of meeting null.
            m_harmonics = new CCustomDictionary<ushort, double>();
        }

        public CHarmonicRanks(CCustomDictionary<ushort, double> harmonics)
        {
            // Keeps the caller's dictionary instance, so a change made through either reference is
            // seen by both. Null is accepted, and Value then returns "".
            m_harmonics = harmonics;
        }
        #endregion


        #region IHarmonicRanks Members

        private CCustomDictionary<ushort, double> m_harmonics;


        /// <summary>
        /// HarmonicsInPercent Accessor returns list of HarmonicRank
        /// </summary>
        [DataMember]
        public CCustomDictionary<ushort, double> HarmonicsInPercent
        {
            get
            {
                return m_harmonics;
            }
            set
            {
                m_harmonics = value;
            }

        }

        


        #endregion


        #region IValue Members

        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get 
            {
                double valueInPerCent = 0;
                string strValueInPerCent = "";
                if (HarmonicsInPercent != null)
                {
                    foreach(CCustomDictionaryItem<ushort, double> item in  HarmonicsInPercent.CustomDictItem)
                    {
                        if (HarmonicsInPercent.TryGetValue(item.Key, out valueInPerCent))
                        {
                            if (!HarmonicsInPercent.TryGetValue(item.Key, out valueInPerCent))
                            {
                                throw new Rennetix.Services.Exception.ConcCfgException(String.Format(CultureInfo.InvariantCulture, "Error during the access of the rank: {0}.", item));
                            }
                            else
                            {
                                // Each entry adds a line made of "Rank ", the entry's own ToString
                                // text, ": ", the number and "%\n". The number is formatted with
                                // the current culture, so a percentage of 3.5 may come out as
                                // "3,5" under a culture that uses a decimal comma.
                                strValueInPerCent = strValueInPerCent + "Rank " + item.ToString() + ": " + valueInPerCent.ToString() +
                                                    DefaultUnit + "\n";
                            }
                        }
                    }
                }

                return strValueInPerCent;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get { return "%"; }
        }

        #endregion
    }
}
