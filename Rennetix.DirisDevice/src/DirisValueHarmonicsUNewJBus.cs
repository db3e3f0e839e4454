using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves value from Diris Type 401 032 213, 401 033 213, 401 034 213
    /// and traduces it into a CustomDictionary where each entry is a CHarmonicRank
    /// </summary>
    public class DirisValueHarmonicsUNewJBus : DirisValueHarmonics
    {

        #region PRIVATE PART

        public const UInt16 START_RANK = 3;

        #endregion //PRIVATE PART


        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueHarmonicsUNewJBus(XElement xml_node_param)
            : base(xml_node_param)
        {
            #region Initialising address rank table

            // 2P harmonics: ranks from 3 to 13 each rank are add at 2 places
            // 3P harmonics: ranks from 3 to 25 each rank are add at 3 places
            // 3P4 harmonics: ranks from 3 to 25 each rank are add at 3 places
            m_AddressRankTable = new Dictionary<UInt16, UInt16>();
            UInt16 currentAddress = 0;

            // Relies on m_RanksCount from the base constructor. For example, a value of 13 gives
            // ranks 3 to 13 at indexes 0, 3 and so on up to 15, and a value below 3 gives no
            // ranks.
            for (int i = START_RANK; i <= m_RanksCount; i += 2)
            {
                m_AddressRankTable.Add((UInt16)i, currentAddress);
                currentAddress += 3;
            }

            #endregion //Initialising address rank table
        }

        #endregion //PUBLIC PART
    }
}
