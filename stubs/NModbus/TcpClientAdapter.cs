// Stand-in for the NModbus library: the byte stream a master talks through, and its adapter over
// a connected TCP client (read/write timeouts are the client's).
using System;
using System.Net.Sockets;

namespace NModbus.IO
{
    public interface IStreamResource : IDisposable
    {
        int Read(byte[] buffer, int offset, int count);
        void Write(byte[] buffer, int offset, int count);
    }

    public class TcpClientAdapter : IStreamResource
    {
        private readonly TcpClient _client;

        public TcpClientAdapter(TcpClient client)
        {
            _client = client;
        }

        public int Read(byte[] buffer, int offset, int count) => _client.GetStream().Read(buffer, offset, count);

        public void Write(byte[] buffer, int offset, int count) => _client.GetStream().Write(buffer, offset, count);

        public void Dispose() => _client.Close();
    }
}
