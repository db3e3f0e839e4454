/*
 * Serial Modbus driver whose Connect first disconnects, then asks CreateMaster for a master, and
 * opens the base serial connection only when a master is returned.
 */
using NModbus.Data;
using NModbus;
using Rennetix.Driver;
using Rennetix.DriverSerial;
using log4net;

namespace Rennetix.ProtocolModBus
{
    public class ModBusSerialDriver : Rennetix.DriverSerial.DriverSerial, IModBusDriver
    {
        IModbusMaster m_Master = null;
        ILog m_Log = LogManager.GetLogger(typeof(ModBusSerialDriver));

        public ModBusSerialDriver( DriverCfg driverCfg ) : base( driverCfg )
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

            if( Port!= null)
            {
                var factory = new ModbusFactory();
            }

            return master;
        }

        public override bool Connect()
        {
            bool result = false;
            // Calling Connect again first closes any previous connection.
            Disconnect();

            m_Master = CreateMaster();

            // With no master, result stays false, the base connection is never attempted and the
            // failure is logged.
            if(m_Master != null)
            {
                result = base.Connect();
            }

            if(result)
            {
                m_Log.DebugFormat( "Connection succeed {0}", this );
            }
            else
            {
                m_Log.DebugFormat( "Connection failed {0}", this );
            }

            return result;
        }
    }
}
