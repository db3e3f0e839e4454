/*
 * Reads and writes a switch's position as one Modbus register, translating between the raw word
 * and the SwitchPosition enum. A read fetches the block at m_Address and decodes its first word
 * into the CSwitchPosition service value. A write encodes the requested position and sends it to
 * m_Address_Write. When m_IsUnlockRequired is 1, the inherited unlock step runs before the write.
 * After a successful write, SaveRegister runs. The two private mappers are inverses for the four
 * known positions.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSwitchPosition : DirisValueATySPConfiguration
    {
        #region constructor
        public DirisValueSwitchPosition(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = (ProtocolModBusValue)new ModBusValueList();
            SetServiceValue(new CSwitchPosition());
        }
        #endregion

        #region methods implemented from parent
        /// <summary>
        /// Does nothing here; in this class the service value is filled in by ReadServiceForced
        /// instead.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] array;

            var ProtocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
            var switchPositionConfig = this.GetServiceValue(param) as CSwitchPosition;

            // A null array means the read failed and yields error code -4; otherwise only the
            // first word is decoded, so the block must hold at least one register.
            array = ProtocolModBus.ReadOperation(m_Address, m_Length, null);
            if (array != null)
            {
                switchPositionConfig.CurrentPosition = GetCurrentPosition(array[0]);
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, switchPositionConfig);
            }
            else
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Maps the raw word to a position: 0 Auto, 1 BlockA, 2 BlockB, 3 BlockAB; any other value,
        /// such as 7, matches no case and stays Auto.
        /// </summary>
        private SwitchPosition GetCurrentPosition(ushort currentPosition)
        {
            SwitchPosition result = SwitchPosition.Auto;
            switch (currentPosition)
            {
                case 0:
                    result = SwitchPosition.Auto;
                    break;
                case 1:
                    result = SwitchPosition.BlockA;
                    break;
                case 2:
                    result = SwitchPosition.BlockB;
                    break;
                case 3:
                    result = SwitchPosition.BlockAB;
                    break;

            }
            return result;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] tmpValue = new ushort[1];

            var ProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            var Service = service as ServiceModBusCfg;
            var serviceValue = value as CSwitchPosition;

            if (serviceValue != null)
            {
                // With the flag at 1 the register is unlocked first, and the write proceeds only
                // if that succeeds; with 0 the unlock is skipped. Any other flag value leaves
                // result null, so nothing is written and -2 is returned.
                if (m_IsUnlockRequired == 1)
                {
                    result = UnlockRegister(s_dev_name, service, value, protocol);
                }
                if (m_IsUnlockRequired == 0 || (result != null && result.Success))
                {
                    tmpValue[0] = GetValueFromCurrnetPosition(serviceValue.CurrentPosition);
                    result = ProtocolModBus.Write(s_dev_name, service as ServiceModBusCfg, m_Address_Write, tmpValue);
                }
                // A successful write is followed by SaveRegister, whose result is returned; a
                // failed unlock or write is replaced by the generic -2 code, dropping the original
                // error detail.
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
                result = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }

        /// <summary>
        /// Inverse of GetCurrentPosition: BlockB encodes as 2, and an enum value outside the four
        /// cases is written as 0, the same as Auto.
        /// </summary>
        private ushort GetValueFromCurrnetPosition(SwitchPosition setSwitchPosition)
        {
            ushort value = 0;
            switch (setSwitchPosition)
            {
                case SwitchPosition.Auto:
                    value = 0;
                    break;
                case SwitchPosition.BlockA:
                    value = 1;
                    break;
                case SwitchPosition.BlockB:
                    value = 2;
                    break;
                case SwitchPosition.BlockAB:
                    value = 3;
                    break;
            }

            return value;
        }

        #endregion
    }
}
