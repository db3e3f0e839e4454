/*
 * Write-only service that parses the requested value as an unsigned 16-bit number and writes it to
 * the single register at the service's StartAddress. Reads do nothing, because UpdateServiceValue
 * is empty.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDAcknowledgmentAlarms : DeviceValue
    {
        protected const ushort VALUE_TO_WRITE = 1;

        public DirisValuePMDAcknowledgmentAlarms()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CValueAG();
        }

        protected override void UpdateServiceValue(object cacheParam = null) { }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // Preset to OK, so a value that fails to parse is reported as success without any
            // write.
            ICmdResult cmdres = new CmdResultOK(s_dev_name, service.ServiceName, value);
            ProtocolModBus.ProtocolModBus pModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg ModBusCfg = service as ServiceModBusCfg;

            ushort val ;
            if (ushort.TryParse(value.Value, out val))
            {
                ushort[] toWrite = new ushort[] {val};
                cmdres = pModBus.Write(s_dev_name, ModBusCfg, ModBusCfg.StartAddress, toWrite);

                // A failed write is reported as code -7; a null write result is returned as null.
                if (cmdres != null && !cmdres.Success)
                {
                    cmdres = new CmdResult(s_dev_name, service.ServiceName, -7, "Unable to write the service");
                }
            }
            return cmdres;
        }


    }
}
