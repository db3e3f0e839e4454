/*
 * Sends Modbus RTU framing over a TCP connection by wrapping the current TCP client in an NModbus
 * adapter and exposing the resulting master.
 */
using NModbus;
using NModbus.IO;
using Rennetix.DriverEther;

namespace Rennetix.ProtocolModBus
{
    public class ModBusRTUTcpDriver : DriverTcp, IModBusDriver
    {
        IModbusMaster m_Master = null;

        public ModBusRTUTcpDriver( DriverEtherCfg cfg ) : base( cfg )
        {
        }

        public IModbusMaster Master
        {
            get
            {
                return m_Master;
            }
        }

        public IModbusMaster CreateMaster()
        {
            IModbusMaster master = null;
            // Without a configuration no master is built and Connect returns false.
            if(Config != null)
            {
                var adapter = new TcpClientAdapter( CurrentTcpClient );
                var factory = new  ModbusFactory();

                master = factory.CreateRtuMaster( adapter );
                // No transport retries, so each failed request surfaces immediately.
                master.Transport.Retries = 0;
            }
            return master;
        }

        public override bool Connect()
        {
            bool result = false;

            if( base.Connect() )
            {
                if( m_Master != null)
                {
                    // On reconnect the previous master is disposed before a new one is built.
                    m_Master.Dispose();
                }

                m_Master = CreateMaster();

                result = m_Master != null;
            }
            return result;
        }
    }
}
