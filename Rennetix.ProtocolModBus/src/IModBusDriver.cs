/*
 * Declares a Modbus driver that can create an NModbus master and expose the current one.
 */
using NModbus;


namespace Rennetix.ProtocolModBus
{
    public interface IModBusDriver
    {
        IModbusMaster CreateMaster();
        IModbusMaster Master { get; }        
    }
}
