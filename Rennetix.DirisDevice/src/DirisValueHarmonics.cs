/*
 * Decodes harmonic ranks from a block of Modbus registers into a CHarmonicRanks dictionary keyed
 * by rank. Subclasses fill m_AddressRankTable in their own constructors, which run after this base
 * constructor, so Offset and RanksCount from the XML node are already set when they build the
 * table. On each update, every rank's register, shifted by the offset, is read as a signed value,
 * divided by 10 and stored in HarmonicsInPercent. GetServiceAvailablity decides, from a network
 * type code, which harmonic service types are offered.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Exception;
using Rennetix.Services.Quality;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris and traduces 
    /// it into a CustomDictionary where each entry is a CHarmonicRank
    /// </summary>
    public abstract class DirisValueHarmonics : DirisValueMetrology
    {

        #region XML attribute names

        public const string XML_ATTR_OFFSET = "Offset";
        public const string XML_ATTR_RANKS_COUNT = "RanksCount";

        #endregion

        #region PRIVATE PART

        /// <summary>
        /// Maps each harmonic rank to its register index within the read block. It is left null
        /// here, subclasses fill it, and UpdateServiceValue depends on it being set.
        /// </summary>
        protected Dictionary<UInt16, UInt16> m_AddressRankTable;

        /// <summary>
        /// Added to every table index before the register is read.
        /// </summary>
        protected UInt16 m_Offset = 0;
        protected UInt16 m_length = 0;
        /// <summary>
        /// Highest rank that loop-built subclass tables include. It is 0 when the attribute is
        /// absent or unparsable, which leaves such a table empty.
        /// </summary>
        protected UInt16 m_RanksCount = 0;

        #endregion // PRIVATE PART



        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueHarmonics(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_serviceValue = new CHarmonicRanks();
            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                // Retrieve Offset from XML otherwise initialise it to 0 
                XAttribute attributeOffset = xml_node_param.Attribute(XML_ATTR_OFFSET);
                if (attributeOffset != null)
                {
                    if (!UInt16.TryParse(attributeOffset.Value, out m_Offset))
                    {
                    }
                }
                else
                {
                }

                XAttribute attributeNbRank = xml_node_param.Attribute(XML_ATTR_RANKS_COUNT);
                if (attributeNbRank != null)
                {
                    Int32 testValue;
                    // The attribute is parsed as Int32 and then converted, and Convert.ToUInt16
                    // throws OverflowException for negative values or values above 65535, so such
                    // an attribute makes construction fail.
                    if (!Int32.TryParse(attributeNbRank.Value, out testValue)) 
                    {
                    }
                    else
                    {
                        m_RanksCount = Convert.ToUInt16(testValue);
                    }
                }
            }
            else
            {
            }
        }

        #region DeviceValue Overrides

        /// <summary>
        /// Updates the value.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // When no registers were read, the previous HarmonicsInPercent dictionary is kept
            // unchanged.
            if (((ModBusValue)m_protoValue).ValueAsRegisters != null &&
                ((ModBusValue)m_protoValue).ValueAsRegisters.Count() > 0)
            {
                UInt16 adress = 0;
                Double value = 0;

                // A new dictionary is built on each update and assigned only at the end, so an
                // exception midway leaves the previous result in place.
                CCustomDictionary<UInt16, Double> dicHarmonicsRank = new CCustomDictionary<UInt16, Double>();

                // Iterate through the table containing the adress table
                foreach (UInt16 rank in m_AddressRankTable.Keys)
                {
                    // The register is cast to Int16, so values above 32767 read as negative, and
                    // is then divided by 10: a raw 125 gives 12.5 and a raw 0xFFF6 gives -1.0.
                    if (m_AddressRankTable.TryGetValue(rank, out adress))
                    {
                        // Applying offset
                        value = (Convert.ToDouble((Int16)(((ModBusValue)m_protoValue).ValueAsRegisters[adress + m_Offset]))) / 10;

                        // Add the Harmonic value to the dictionary
                        dicHarmonicsRank.CustomDictItem.Add(new CCustomDictionaryItem<UInt16, Double>(rank, value));
                    }
                    else
                    {
                        throw new ConcCfgException(String.Format(CultureInfo.InvariantCulture, "Error during the access of the rank: {0}.", rank));
                    }
                }

                (m_serviceValue as CHarmonicRanks).HarmonicsInPercent = dicHarmonicsRank;
            }
        }

        #endregion


        /// <summary>
        /// Codes 0 and 1 each admit two specific types. Codes 2 and 3 admit the I1 to I3 and U12 to
        /// U31 types. Codes 4 and 5 admit any type, and any other code admits none.
        /// </summary>
        protected override bool GetServiceAvailablity(UInt16 networkType, Type serviceType)
        {
            bool result = false;
            // Check if this rank is available.
            switch (networkType)
            {
                case 0://1P net
                    if (serviceType == typeof(IHarmonicRanksI1Inst) ||
                    serviceType == typeof(IHarmonicRanksV1Inst))
                    {
                        result = true;
                    }
                    break;

                case 1://1P+N net
                    if (serviceType == typeof(IHarmonicRanksI1Inst) ||
                    serviceType == typeof(IHarmonicRanksU12Inst))
                    {
                        result = true;
                    }
                    break;

                case 2://3P net
                    if (
                            serviceType == typeof(IHarmonicRanksI1Inst) ||
                            serviceType == typeof(IHarmonicRanksI2Inst) ||
                            serviceType == typeof(IHarmonicRanksI3Inst) ||
                            serviceType == typeof(IHarmonicRanksU12Inst) ||
                            serviceType == typeof(IHarmonicRanksU23Inst) ||
                            serviceType == typeof(IHarmonicRanksU31Inst)
                        )
                    {
                        result = true;
                    }
                    break;

                case 3://3P+n net
                    if (
                            serviceType == typeof(IHarmonicRanksI1Inst) ||
                            serviceType == typeof(IHarmonicRanksI2Inst) ||
                            serviceType == typeof(IHarmonicRanksI3Inst) ||
                            serviceType == typeof(IHarmonicRanksU12Inst) ||
                            serviceType == typeof(IHarmonicRanksU23Inst) ||
                            serviceType == typeof(IHarmonicRanksU31Inst)
                        )
                    {
                        result = true;
                    }
                    break;


                case 4://2p net
                    result = true;
                    break;

                case 5://2p+n net
                    result = true;
                    break;

            }

            return result;
        }

        #endregion //PUBLIC PART
    }
}
