/*
 * Holds one double per harmonic rank, keyed by a ushort, and turns them into text through the
 * CValue members. Value walks the dictionary's item list and writes one line per rank ending in
 * DefaultUnit "%". ToFormattedString ignores its format and provider and returns that same text.
 * The dictionary is handed out through HarmonicsInPercent itself, so changes callers make show up
 * in the next Value read.
 */
using System;
using Ixvetia.Common.Misc.Extensions;
using System.Xml.Serialization;
using System.Globalization;
using Rennetix.Services.Exception;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CHarmonicRanks :CValue,IHarmonicRanks
    {
        /// <summary>
        /// Backing store for HarmonicsInPercent. The parameterless constructor starts it empty; the
        /// other constructor keeps whatever it is given, null included.
        /// </summary>
        private CCustomDictionary<ushort, double> m_harmonics;

        public CHarmonicRanks()
        {
            m_harmonics = new CCustomDictionary<ushort, double>();
        }

        public CHarmonicRanks(CCustomDictionary<ushort, double> harmonics)
        {
            m_harmonics = harmonics;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public CCustomDictionary<ushort, double> HarmonicsInPercent
        {
            get { return m_harmonics; }
            set { m_harmonics = value; }
        }

        [XmlIgnore]
        public override string Value
        {

            get
            {
                double temp = 0;
                String output = "";
                // A null dictionary gives an empty string, not an exception.
                if (HarmonicsInPercent != null)
                {
                    CCustomDictionary<ushort, double> _dictRank = this.HarmonicsInPercent;

                    // Goes through CustomDictItem in its order, and skips any item whose key the
                    // lookup does not find.
                    foreach (CCustomDictionaryItem<ushort, double> _ItemRank in _dictRank.CustomDictItem)
                    {
                        if (HarmonicsInPercent.TryGetValue(_ItemRank.Key, out temp))
                        {
                            if (this.HarmonicsInPercent.TryGetValue(_ItemRank.Key, out temp))
                            {
                                // Each line is "Rank ", the item's ToString(), ": ", the value in
                                // the current culture, "%" and a newline. For example, 3.5 in an
                                // English culture gives "Rank <item>: 3.5%\n".
                                output = output + "Rank " + _ItemRank.ToString() + ": " + temp.ToString()+this.DefaultUnit+"\n";
                            }
                            else
                            {
                                throw new ConcCfgException(string.Format(CultureInfo.InvariantCulture, "Error during the access of the rank: {0}.", _ItemRank));
                            }
                        }
                    }
                }
                return output;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        [XmlIgnore]
        public override string DefaultUnit
        {
            get { return "%"; }
        }
    }
}
