using Rennetix.Services;

namespace Rennetix.ProtocolModBus
{
    /// <summary>
    /// A protocol value carried by Modbus registers.
    /// </summary>
    public interface ProtocolModBusValue : IProtoValue
    {
    }
}
