// Stand-in for the NModbus library: the master's requests (function codes 1, 2, 3, 4, 6, 16).
using System;

namespace NModbus
{
    public interface IModbusMaster : IDisposable
    {
        IModbusTransport Transport { get; }
        bool[] ReadCoils(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        bool[] ReadInputs(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value);
        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data);
    }

    public interface IModbusTransport
    {
        /// <summary>How many times a request is sent again after a read/write failure (not after a slave exception).</summary>
        int Retries { get; set; }
    }
}
