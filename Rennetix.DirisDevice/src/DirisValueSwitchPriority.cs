/*
 * Converts the device's source priority between one Modbus register and a CSwitchPriority value. A
 * read fetches the block at m_Address, decodes its first register and stores the result in the
 * instance held in m_serviceValue. It returns a success result, or code -4 when no data comes
 * back. A write turns the requested enum into 0, 1 or 2, unlocks first when m_IsUnlockRequired is
 * 1, writes to m_Address_Write and then calls SaveRegister. UpdateServiceValue does nothing, so
 * the stored priority changes only through ReadServiceForced.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reads and writes the source priority as a single register holding 0 to 2.
    /// </summary>
    public class DirisValueSwitchPriority : DirisValueATySPConfiguration
    {
        #region constructor
        public DirisValueSwitchPriority(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = (ProtocolModBusValue)new ModBusValueList();
            m_serviceValue = new CSwitchPriority();
        }
        #endregion

        #region methods implemented from parent
        /// <summary>
        /// Nothing is refreshed here; a new priority is only fetched by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] array;

            var ProtocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
            // Uses the shared m_serviceValue, so every read overwrites the same instance returned
            // to callers.
            var switchPriorityConfig = m_serviceValue as CSwitchPriority;

            // Only array[0] is decoded; m_Length must be at least 1.
            array = ProtocolModBus.ReadOperation(m_Address, m_Length, null);
            if (array != null)
            {
                switchPriorityConfig.CurrentPriority = GetCurrentPriority(array[0]);
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // The -4 code marks a read that returned no array; the priority stored in
                // m_serviceValue keeps its previous value.
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Register values other than 0, 1 or 2 are reported as ATSMode1.
        /// </summary>
        private SwitchPriority GetCurrentPriority(ushort currentPriority)
        {
            // This default covers any register outside the listed cases; for example, a reading of
            // 7 leaves ATSMode1.
            SwitchPriority result = SwitchPriority.ATSMode1;
            switch (currentPriority)
            {
                case 0:
                    result = SwitchPriority.ATSMode0;
                    break;
                case 1:
                    result = SwitchPriority.ATSMode1;
                    break;
                case 2:
                    result = SwitchPriority.ATSMode2;
                    break;

            }
            return result;
        }

        /// <summary>
        /// Unlock, write and save run in that order; any failed step yields -2 without a save.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] tmpValue = new ushort[1];

            var ProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            var Service = service as ServiceModBusCfg;
            var serviceValue = value as CSwitchPriority;

            if (serviceValue != null)
            {
                if (m_IsUnlockRequired == 1)
                {
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                }
                // If m_IsUnlockRequired is anything other than 0 or 1, no write is attempted and
                // result stays null. That null falls through to the -2 branch below.
                if (m_IsUnlockRequired == 0 || (result != null && result.Success))
                {
                    // For example, ATSMode2 puts 2 into the single register written.
                    tmpValue[0] = GetValueFromCurrnetPriority(serviceValue.CurrentPriority);
                    // The write targets m_Address_Write, separate from the read address.
                    result = ProtocolModBus.Write(s_dev_name, service as ServiceModBusCfg, m_Address_Write, tmpValue);
                }
                // After a successful write, SaveRegister's result becomes the method's result. A
                // failed unlock or write is replaced by a plain -2, so its own details are not
                // passed on.
                if (result != null && result.Success)
                {
                    result = SaveRegister(s_dev_name, Service, value, protocol);
                }
                else
                {
                    result = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
            }
            else
            {
                // Any value that is not a CSwitchPriority, including null, gets -2 before any
                // register is touched.
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }

        /// <summary>
        /// An unlisted enum value writes 1, matching the read fallback to ATSMode1.
        /// </summary>
        private ushort GetValueFromCurrnetPriority(SwitchPriority setSwitchPriority)
        {
            ushort value = 1;
            switch (setSwitchPriority)
            {
                case SwitchPriority.ATSMode0:
                    value = 0;
                    break;
                case SwitchPriority.ATSMode1:
                    value = 1;
                    break;
                case SwitchPriority.ATSMode2:
                    value = 2;
                    break;
            }

            return value;
        }

        #endregion
    }
}
