/*
 * Two value classes turn a block of Modbus registers into harmonic rank percentages: one for
 * current and one for voltage. Each constructor builds a table that maps a rank number to a
 * register position. UpdateServiceValue reads each rank's register at that position plus the
 * configured offset as a signed value in hundredths of a percent. The voltage class also decides
 * which line-to-line harmonic services exist for a network type code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Quality;
using Rennetix.Services.Exception;

namespace Rennetix.DirisDevice
{
    public class DirisValueHarmonicsIPMD : DirisValuePMDHarmonics
    {
        public const ushort START_RANK = 3;

        public DirisValueHarmonicsIPMD(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_AddressRankTable = new Dictionary<ushort, ushort>();
            int RTPosition = 0;
            // Ranks 2 to 25 each get a position, four registers apart. After that the position
            // advances only past ranks 34 and 50, so ranks 26 to 34 share 96, ranks 35 to 50 share
            // 100 and higher ranks use 104.
            for (int x = 2; x <= m_RanksCount; x++)
            {
                m_AddressRankTable.Add((ushort)x, (ushort)RTPosition);
                if ((x <= 25) || (x == 34) || x == 50)
                {
                    RTPosition += 4;
                }
            }

        }

        /// <summary>
        /// Service value updated
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Nothing changes when no registers were read. Otherwise the full rank map replaces
            // HarmonicsInPercent on the value that GetOrCreateServiceValue returns for cacheParam.
            if ((m_protoValue as ModBusValue).ValueAsRegisters != null && (m_protoValue as ModBusValue).ValueAsRegisters.Count() > 0)
            {
                ushort pos = 0;
                double val = 0;
                CCustomDictionary<ushort, double> CuDic = new CCustomDictionary<ushort, double>();
                foreach (ushort key in m_AddressRankTable.Keys)
                {
                    if (m_AddressRankTable.TryGetValue(key, out pos))
                    {
                        // For example, 1234 gives 12.34 and 0xFF9C gives -1.00; a position plus
                        // offset past the end of the block makes the index throw.
                        val = (Convert.ToDouble((short)((m_protoValue as ModBusValue).ValueAsRegisters[pos + m_Offset])) / 100.0);
                        CuDic.CustomDictItem.Add(new CCustomDictionaryItem<ushort, double>(key, val));
                    }
                    else
                        throw new ConcCfgException(string.Format(CultureInfo.InvariantCulture, "Error during the access of the rank: {0}.", key));
                }
                (GetOrCreateServiceValue(cacheParam, typeof(CHarmonicRanks)) as CHarmonicRanks).HarmonicsInPercent = CuDic;
            }
        }

    }
    public class DirisValueHarmonicVPMD : DirisValueHarmonics
    {
        public const ushort START_RANK = 3;

        public DirisValueHarmonicVPMD(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_AddressRankTable = new Dictionary<ushort, ushort>();
            int RTPosition = 0;
            // Same layout with a three-register step: ranks 2 to 25 sit at 0, 3, ... 69, ranks 26
            // to 34 at 72, ranks 35 to 50 at 75 and higher ranks at 78.
            for (int x = 2; x <= m_RanksCount; x++)
            {
                m_AddressRankTable.Add((ushort)x, (ushort)RTPosition);
                if ((x <= 25) || (x == 34) || x == 50)
                {
                    RTPosition += 3;
                }
            }

        }

        /// <summary>
        /// Service value updated
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Unlike the current class, this one writes the result straight to m_serviceValue,
            // which must already be a CHarmonicRanks.
            if ((m_protoValue as ModBusValue).ValueAsRegisters != null && (m_protoValue as ModBusValue).ValueAsRegisters.Count() > 0)
            {
                ushort pos = 0;
                double val = 0;
                CCustomDictionary<ushort, double> CuDic = new CCustomDictionary<ushort, double>();
                foreach (ushort key in m_AddressRankTable.Keys)
                {
                    if (m_AddressRankTable.TryGetValue(key, out pos))
                    {
                        val = (Convert.ToDouble((short)((m_protoValue as ModBusValue).ValueAsRegisters[pos + m_Offset])) / 100.0);
                        CuDic.CustomDictItem.Add(new CCustomDictionaryItem<ushort, double>(key, val));
                    }
                    else
                        throw new ConcCfgException(string.Format(CultureInfo.InvariantCulture, "Error during the access of the rank: {0}.", key));
                }
                (m_serviceValue as CHarmonicRanks).HarmonicsInPercent = CuDic;
            }
        }

        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            var isAvalable = false;

            // Code 0 offers nothing, 1 only U12, 2 and 3 the three line-to-line voltages, and 4
            // and 5 every harmonic service; any other code offers none.
            switch (networkType)
            {
                case 0:
                    isAvalable = false;
                    break;

                case 1:
                    if (serviceType == typeof(IHarmonicRanksU12Inst))
                    {
                        isAvalable = true;
                    }
                    break;

                case 2:
                case 3:
                    if ((serviceType == typeof(IHarmonicRanksU12Inst)) || (serviceType == typeof(IHarmonicRanksU23Inst)) ||
                        (serviceType == typeof(IHarmonicRanksU31Inst)))
                    {
                        isAvalable = true;
                    }
                    break;

                case 4:
                case 5:
                    isAvalable = true;
                    break;
            }

            return isAvalable;
        }
    }
}
