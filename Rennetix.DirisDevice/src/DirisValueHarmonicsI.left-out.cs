/*
 * Fixes the current-harmonics map for the odd ranks 3 to 25, four registers per rank, split into
 * two register blocks.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueHarmonicsI : DirisValueHarmonics
    {
        public const ushort START_RANK = 3;

        public DirisValueHarmonicsI(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_AddressRankTable = new Dictionary<ushort, ushort>();
            m_AddressRankTable.Add(3, 0);
            m_AddressRankTable.Add(5, 4);
            m_AddressRankTable.Add(7, 8);
            m_AddressRankTable.Add(9, 12);
            m_AddressRankTable.Add(11, 16);
            m_AddressRankTable.Add(13, 20);
            m_AddressRankTable.Add(15, 24);
            // The index jumps from 24 to 70 here: ranks 3–15 and 17–25 sit in separate blocks,
            // each still stepping by 4.
            m_AddressRankTable.Add(17, 70);
            m_AddressRankTable.Add(19, 74);
            m_AddressRankTable.Add(21, 78);
            m_AddressRankTable.Add(23, 82);
            m_AddressRankTable.Add(25, 86);
        }
    }
}
