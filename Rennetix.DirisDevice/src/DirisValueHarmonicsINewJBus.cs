using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    ///  This class represents a DeviceValue that retrieves value from Diris Type 401 032 213, 401 033 213, 401 034 213
    /// and traduces it into a CustomDictionary where each entry is a CHarmonicRank
    /// </summary>
    public class DirisValueHarmonicsINewJBus : DirisValueHarmonics
    {

        #region PRIVATE PART

        public const UInt16 START_RANK = 3;

        #endregion //PRIVATE PART


        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DirisValueHarmonicsINewJBus(XElement xml_node_param)
            : base(xml_node_param)
        {
            #region Initialising address rank table

            // 2P harmonics: ranks from 3 to 13 each rank are add at 4 places
            // 3P harmonics: ranks from 3 to 25 each rank are add at 8 places
            // 3P4 harmonics: ranks from 3 to 25 each rank are add at 12 places
            m_AddressRankTable = new Dictionary<UInt16, UInt16>();
            UInt16 currentAdress = 0;

            // Relies on the base constructor having already set m_RanksCount. For example, a value
            // of 13 gives ranks 3, 5 and so on up to 13 at indexes 0, 4 and so on up to 20, and a
            // value below 3 gives an empty table.
            for (int i = START_RANK; i <= m_RanksCount; i += 2)
            {
                m_AddressRankTable.Add((UInt16)i, currentAdress);
                currentAdress += 4;
            }

            #endregion //Initialising address rank table
        }

        #endregion //PUBLIC PART
    }
}
