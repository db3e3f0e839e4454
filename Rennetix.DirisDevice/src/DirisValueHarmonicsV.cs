using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    ///  This class represents a DeviceValue that retrieves value from Diris Type 401 045 214 & 401 047 214
    /// and traduces it into a CustomDictionary where each entry is a CHarmonicRank
    /// </summary>
     public class DirisValueHarmonicsV : DirisValueHarmonics
    {

        #region PRIVATE PART

        public const UInt16 START_RANK = 3;

        #endregion //PRIVATE PART


        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueHarmonicsV(XElement xml_param)
            : base(xml_param)
        {
            #region Initialising address rank table

            m_AddressRankTable = new Dictionary<UInt16, UInt16>();
            // Registers are three apart for each rank, with a jump from 18 to 56 between ranks 15
            // and 17.
            m_AddressRankTable.Add(START_RANK, 0);


            m_AddressRankTable.Add(START_RANK + 1 * 2, 3);
            m_AddressRankTable.Add(START_RANK + 2 * 2, 6);
            m_AddressRankTable.Add(START_RANK + 3 * 2, 9);
            m_AddressRankTable.Add(START_RANK + 4 * 2, 12);
            m_AddressRankTable.Add(START_RANK + 5 * 2, 15);
            m_AddressRankTable.Add(START_RANK + 6 * 2, 18);

            m_AddressRankTable.Add(START_RANK + 7 * 2, 56);
            m_AddressRankTable.Add(START_RANK + 8 * 2, 59);
            m_AddressRankTable.Add(START_RANK + 9 * 2, 62);
            m_AddressRankTable.Add(START_RANK + 10 * 2, 65);
            m_AddressRankTable.Add(START_RANK + 11 * 2, 68);

            #endregion
        }

        #endregion //PUBLIC PART
    }
}
