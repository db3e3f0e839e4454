/*
 * Modbus TCP driver that, once the base TCP connection succeeds, builds an NModbus master over the
 * current TCP client and exposes it through Master.
 */
using NModbus;
using System;
using log4net;
using Rennetix.DriverEther;
using Rennetix.Driver;

namespace Rennetix.ProtocolModBus
{
    public class ModBusTcpDriver : DriverTcp, IModBusDriver
    {
        IModbusMaster m_Master = null;
        ILog m_Log = LogManager.GetLogger(typeof(ModBusTcpDriver));


        public ModBusTcpDriver( DriverCfg devCfg ) : base( devCfg )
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

            try
            {
                if(Config != null)
                {
                    var factory = new ModbusFactory();
                    master = factory.CreateMaster( CurrentTcpClient );
                    // With zero retries a failed request is reported at once instead of being
                    // repeated by the transport.
                    master.Transport.Retries = 0;
                }
            }
            catch( Exception ex )
            {
                // Creation errors are logged and null is returned, which makes Connect report
                // failure; the log casts Config to DriverEtherCfg for the endpoint.
                m_Log.ErrorFormat( "Error in the ModbusMaster creation! Driver={0}::Exception={1}" , (Config as DriverEtherCfg).IpEndPoint.ToString() , ex.Message );
            }
            return master;
        }

        public override bool Connect()
        {
            bool result = false;

            if( base.Connect() )
            {
                // A new master replaces the previous one on every successful base connect.
                m_Master = CreateMaster();

                result = m_Master != null;
            }

            if(result)
            {
                m_Log.DebugFormat( "Connection succeed! {0}" , this );
            }
            else
            {
                m_Log.DebugFormat( "Connection failed! {0}" , this );
            }

            return result;
        }
    }
}
