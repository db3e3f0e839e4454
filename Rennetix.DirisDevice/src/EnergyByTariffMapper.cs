namespace Rennetix.DirisDevice
{
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// Helper class than map Modbus message to energy by tariff service value.
    /// </summary>
    public class EnergyByTariffMapper
    {
        #region CONSTANTS

        /// <summary>
        /// Xml attribute item size
        /// </summary>
        public const string XML_ATTR_ITEM_SIZE = "ItemSize";

        /// <summary>
        /// the energy scale
        /// </summary>
        private const ushort SCALE = 1000;
        #endregion

        #region ATTRIBUTES

        /// <summary>
        /// Stores the Length of the Tariff Energy List that contains the tariff Energy .
        /// </summary>
        private ushort m_itemSize;

        /// <summary>
        /// Logger.
        /// </summary>
        private log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(EnergyByTariffMapper));
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Construct an EnergyByTariffMapper.
        /// </summary>
        /// <param name="xml_node_param">XML node that contains Device Value parameters.</param>
        public EnergyByTariffMapper(XElement xml_node_param)
        {
            //load the etiq Size
            if (xml_node_param != null)
            {
                // If the attribute is missing or unparsable, m_itemSize stays 0 and Map only logs
                // an error instead of mapping.
                XAttribute itemSizeAtt = xml_node_param.Attribute(XML_ATTR_ITEM_SIZE);
                if (itemSizeAtt == null || !ushort.TryParse(itemSizeAtt.Value, out this.m_itemSize))
                {
                    this.m_Log.ErrorFormat("Impossible to retrieve the item size of a tarif energy information!");
                }
            }
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Map the protocol value to the service value object.
        /// </summary>
        /// <param name="m_protoValue">m_protoValue</param>
        /// <param name="m_serviceValue">m_serviceValue</param>
        /// <param name="GetEnergyMethod">get energy method</param>
        public void Map(ModBusValue m_protoValue, CEnergyByTariff m_serviceValue, GetEnergyObject GetEnergyMethod)
        {
            ModBusValue val = m_protoValue;
            CEnergyByTariff val1 = m_serviceValue;
            // The list is cleared first so that a refresh never keeps entries from an earlier
            // read.
            val1.TariffList.Clear();
            if (this.m_itemSize > 0)
            {
                // The tariff count is the total registers divided by the item size, rounded down.
                // For example, 16 registers with an item size of 2 gives 8 tariffs.
                val1.TariffCount = val.ValueAsRegisters.Length / this.m_itemSize;
                // Each tariff starts at a multiple of the item size, its first two registers read as
                // a high word and a low word (a single register when the item size is 1).
                for (int i = 0; i < val1.TariffCount * this.m_itemSize; i += this.m_itemSize)
                {
                    TwoWordsModBusValue tempVal = this.m_itemSize >= 2
                        ? new TwoWordsModBusValue(val.ValueAsRegisters[i], val.ValueAsRegisters[i + 1])
                        : new TwoWordsModBusValue(0, val.ValueAsRegisters[i]);
                    // The raw value is multiplied by 1000, so a raw value of 1234 becomes 1234000.
                    ulong intValue = tempVal.UIntValue * (ulong)SCALE;
                    val1.TariffList.Add(GetEnergyMethod(intValue));
                }
            }
            else
            {
                this.m_Log.ErrorFormat("Impossible to read energy by tarif because the tariff energy item size hasn't been retrieved or equal to 0!");
            }
        }
        #endregion
    }
}
