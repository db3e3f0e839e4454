using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// This class represents a DeviceValue that retrieves negative history value from Diris Type 401 052 214 & 401 055 214
    /// and traduces it into a CValuePeriodicDates
    /// </summary>
    public class DirisValuePNegativeHistoryOldJBus : DirisValuePHistoryOldJBus
    {
        #region PUBLIC PART

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValuePNegativeHistoryOldJBus" /> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node param.</param>
        public DirisValuePNegativeHistoryOldJBus(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region DeviceValue Overrides

        /// <summary>
        /// Adjusts the start address.
        /// </summary>
        protected override void AdjustStartAddress(Boolean useWholeBuffer)
        {
            if (useWholeBuffer)
            {
                // When the whole buffer is read, the start moves back by one SINGLE_BUFFER_SIZE so
                // that the negative history block is included.
                m_Address -= SINGLE_BUFFER_SIZE;
            }
        }

        #endregion
        #endregion // PUBLIC PART
    }
}
