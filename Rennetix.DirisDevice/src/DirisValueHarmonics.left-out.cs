/*
 * Turns a block of Modbus registers into a per-rank harmonics dictionary for a CHarmonics service
 * value, and decides which harmonic services exist for each network type. The constructor reads
 * Offset and RanksCount from the XML node. Each subclass then fills m_AddressRankTable in its own
 * constructor, which runs after this one, so RanksCount is already known when the table is built.
 * UpdateServiceValue walks that table, reads the register at the mapped index plus Offset, and
 * stores the scaled value under the rank.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.Services.Exception;
using Rennetix.Services.Quality;
using System.Linq;
using Rennetix.Services.Metadata.Core;
using Rennetix.Log;


namespace Rennetix.DirisDevice
{
    public abstract class DirisValueHarmonics : DirisValueMetrology
    {
        public const string XML_ATTR_OFFSET = "Offset";
        public const string XML_ATTR_RANKS_COUNT = "RanksCount";

        /// <summary>
        /// Maps a harmonic rank (key, such as 3, 5, 7) to a register index relative to m_Offset;
        /// null until a subclass constructor assigns it.
        /// </summary>
        protected Dictionary<ushort, ushort> m_AddressRankTable;
        /// <summary>
        /// Added to every mapped index, so one table can serve register blocks that start at
        /// different positions.
        /// </summary>
        protected ushort m_Offset = 0;
        protected ushort m_length = 0;
        /// <summary>
        /// Upper bound for tables built by loop in subclasses; stays 0 when the attribute is
        /// absent, which gives those subclasses an empty table.
        /// </summary>
        protected ushort m_RanksCount = 0;

        public DirisValueHarmonics(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_serviceValue = new CHarmonics();

            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                XAttribute offset = xml_node_param.Attribute(XML_ATTR_OFFSET);
                if (offset != null)
                {
                    // TryParse writes 0 on failure, so an unparseable Offset leaves the offset at
                    // 0.
                    ushort.TryParse(offset.Value, out m_Offset);
                }

                XAttribute RanksCount = xml_node_param.Attribute(XML_ATTR_RANKS_COUNT);
                if (RanksCount != null)
                {
                    int count;
                    // Parsed as int first; Convert.ToUInt16 then throws OverflowException for
                    // negative values or values above 65535.
                    if (int.TryParse(RanksCount.Value, out count))
                    {
                        m_RanksCount = Convert.ToUInt16(count);
                    }
                }
            }
        }

        //------------------------------------------------------------------------------
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // With no registers read, the previous HarmonicsInPercent is left untouched.
            if ((m_protoValue as ModBusValue).ValueAsRegisters != null && (m_protoValue as ModBusValue).ValueAsRegisters.Count() > 0)
            {
                ushort rank = 0;
                double value = 0;
                // A new dictionary on each update, so ranks from an earlier read never linger.
                SerializableDictionary<ushort, double> HarmonicsPerRank = new SerializableDictionary<ushort, double>();

                foreach (ushort x in m_AddressRankTable.Keys)
                {
                    if (m_AddressRankTable.TryGetValue(x, out rank))
                    {
                        // Casting to short keeps the sign before scaling by 10. Example: rank 5
                        // maps to 4 with Offset 10, so register 14 is read; 253 gives 25.3 and
                        // 0xFFEC gives -2.0.
                        value = Convert.ToDouble((short)(m_protoValue as ModBusValue).ValueAsRegisters[rank + m_Offset]) / 10.0;
                        HarmonicsPerRank.Add(x, value);
                    }
                    else
                    {
                        throw new ConcCfgException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Error during the access of the rank: {0}.", x));
                    }
                }

                (m_serviceValue as CHarmonics).HarmonicsInPercent = HarmonicsPerRank;
            }
        }

        /// <summary>
        /// Single phase and TNC accept any service type; the other listed types accept only their
        /// named interfaces, and any unlisted network type returns false.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool available = false;

            switch ((CAppState.NETWORK_TYPE)networkType)
            {
                // Wye offers only the first current and the first phase-to-neutral voltage.
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_WYE:
                    if (serviceType == typeof(IHarmonicsI1Inst) ||
                        serviceType == typeof(IHarmonicsV1Inst))
                    {
                        available = true;
                    }
                    break;
                // Delta offers the first current and the first phase-to-phase voltage.
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_DELTA:
                    if (serviceType == typeof(IHarmonicsI1Inst) ||
                        serviceType == typeof(IHarmonicsU12Inst))
                    {
                        available = true;
                    }
                    break;
                // Both ratio variants offer all three currents and all three phase-to-phase
                // voltages, but no phase-to-neutral voltage.
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_RATIO_WYE:
                    if (serviceType == typeof(IHarmonicsI1Inst) ||
                        serviceType == typeof(IHarmonicsI2Inst) ||
                        serviceType == typeof(IHarmonicsI3Inst) ||
                        serviceType == typeof(IHarmonicsU12Inst) ||
                        serviceType == typeof(IHarmonicsU23Inst) ||
                        serviceType == typeof(IHarmonicsU31Inst))
                    {
                        available = true;
                    }
                    break;

                case CAppState.NETWORK_TYPE.NETWORK_TYPE_RATIO_DELTA:
                    if (serviceType == typeof(IHarmonicsI1Inst) ||
                        serviceType == typeof(IHarmonicsI2Inst) ||
                        serviceType == typeof(IHarmonicsI3Inst) ||
                        serviceType == typeof(IHarmonicsU12Inst) ||
                        serviceType == typeof(IHarmonicsU23Inst) ||
                        serviceType == typeof(IHarmonicsU31Inst))
                    {
                        available = true;
                    }
                    break;
                case CAppState.NETWORK_TYPE.NETWORK_TYPE_SINGLE_PHASE:
                    available = true;
                    break;

                case CAppState.NETWORK_TYPE.NETWORK_TYPE_TNC:
                    available = true;
                    break;
            }
            return available;
        }
    }
}
