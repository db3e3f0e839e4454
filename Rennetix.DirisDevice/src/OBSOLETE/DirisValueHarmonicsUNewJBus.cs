/*
 * Builds the voltage-harmonics map from the configured RanksCount: odd ranks from 3 up to
 * RanksCount inclusive, three registers apart.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice.OBSOLETE
{
    public class DirisValueHarmonicsUNewJBus : DirisValueHarmonics
    {
        public const ushort START_RANK = 3;

        public DirisValueHarmonicsUNewJBus(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_AddressRankTable = new Dictionary<ushort, ushort>();

            int range = 0;
            // Relies on the base constructor having set m_RanksCount already; RanksCount 9 gives
            // 3→0, 5→3, 7→6, 9→9, and anything below 3 leaves the table empty.
            for (int index = START_RANK; index <= m_RanksCount; index += 2)
            {
                    m_AddressRankTable.Add((ushort)index, (ushort)range);
                    range += 3;
            }
        }
    }
}
