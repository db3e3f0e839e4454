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
        /// <summary>Set by the drivers (to 0); the stand-in sends each request once.</summary>
        int Retries { get; set; }
    }
}
