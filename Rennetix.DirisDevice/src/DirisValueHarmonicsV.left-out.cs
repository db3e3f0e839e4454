/*
 * Fixes a second voltage-harmonics map for the odd ranks 3 to 25, three registers per rank, with
 * its upper block placed lower than in the U map.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueHarmonicsV : DirisValueHarmonics
    {
        public const ushort START_RANK = 3;

        public DirisValueHarmonicsV(XElement xml_param)
            : base(xml_param)
        {
            m_AddressRankTable = new Dictionary<ushort, ushort>();
            m_AddressRankTable.Add(3, 0);
            m_AddressRankTable.Add(5, 3);
            m_AddressRankTable.Add(7, 6);
            m_AddressRankTable.Add(9, 9);
            m_AddressRankTable.Add(11, 12);
            m_AddressRankTable.Add(13, 15);
            m_AddressRankTable.Add(15, 18);
            // The index jumps from 18 to 56 here, six registers earlier than the U map's second
            // block; each block steps by 3.
            m_AddressRankTable.Add(17, 56);
            m_AddressRankTable.Add(19, 59);
            m_AddressRankTable.Add(21, 62);
            m_AddressRankTable.Add(23, 65);
            m_AddressRankTable.Add(25, 68);
        }
    }
}
