using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris Type 401 042 214 & 401 043 214
    /// and traduces it into a CustomDictionary where each entry is a CHarmonicRank
    /// </summary>
    public class DirisValueHarmonicsI : DirisValueHarmonics
    {

        #region PRIVATE PART

        /// <summary>
        /// Ranks are odd, from 3 to 25.
        /// </summary>
        public const UInt16 START_RANK = 3;

        #endregion //PRIVATE PART


        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueHarmonicsI(XElement xml_node_param)
            : base(xml_node_param)
        {
            #region Initialising address rank table

            m_AddressRankTable = new Dictionary<UInt16, UInt16>();
            // Registers are four apart for each rank, with a jump from 24 to 70 between ranks 15
            // and 17.
            m_AddressRankTable.Add(START_RANK, 0);


            m_AddressRankTable.Add(START_RANK + 1 * 2, 4);
            m_AddressRankTable.Add(START_RANK + 2 * 2, 8);
            m_AddressRankTable.Add(START_RANK + 3 * 2, 12);
            m_AddressRankTable.Add(START_RANK + 4 * 2, 16);
            m_AddressRankTable.Add(START_RANK + 5 * 2, 20);
            m_AddressRankTable.Add(START_RANK + 6 * 2, 24);

            m_AddressRankTable.Add(START_RANK + 7 * 2, 70);
            m_AddressRankTable.Add(START_RANK + 8 * 2, 74);
            m_AddressRankTable.Add(START_RANK + 9 * 2, 78);
            m_AddressRankTable.Add(START_RANK + 10 * 2, 82);
            m_AddressRankTable.Add(START_RANK + 11 * 2, 86);

            #endregion
        }

        #endregion //PUBLIC PART
    }
}
