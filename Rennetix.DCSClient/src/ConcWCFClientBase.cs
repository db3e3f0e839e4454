using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using System;

namespace Rennetix.DCSClient
{
    /// <summary>
    /// A base class for concentrator clients.
    /// </summary>
    public abstract class ConcWCFClientBase
    {
        public ConcWCFClientBase(string dcsIpAddress,string dcsIpPort)
        {
            DcsIpAddress = dcsIpAddress;
            DcsIpPort = dcsIpPort;
        }

        protected System.ServiceModel.ChannelFactory m_channelFactory = null;
        public string DcsIpAddress { set; get; }
        public string DcsIpPort { set; get; }

        public abstract IWCFService InitService();

        /// <summary>
        /// Binding to port 0 lets the operating system pick a free TCP port; the socket is closed
        /// before returning, so the port is only known to be free at that moment.
        /// </summary>
        protected static int FindUnusedPort()
        {
            System.Net.IPEndPoint endpoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
            using (System.Net.Sockets.Socket s = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp))
            {
                s.Bind(endpoint);
                System.Net.IPEndPoint local = (System.Net.IPEndPoint)s.LocalEndPoint;
                s.Close();
                return local.Port;
            }
        }

        /// <summary>
        /// Release the client's communication channel.
        /// </summary>
        /// <param name="client"> The concentrator service that must be released.</param>
        /// <remarks>
        /// The channel is closed, or aborted when it is faulted or cannot be closed.
        /// </remarks>
        public static void ReleaseService(IWCFService client)
        {
            // Null input does nothing. The client is expected to be a channel proxy, since it is
            // cast to IChannel and IDisposable.
            if (client != null)
                try
                {
                    // A faulted channel cannot be closed gracefully, so it is aborted instead; any
                    // failure while closing also falls back to Abort. So is a duplex channel: under
                    // Mono its Close (and Dispose, which closes again) waits out the whole timeout
                    // for a receive loop that never reports its end.
                    if (((client as System.ServiceModel.Channels.IChannel).State != System.ServiceModel.CommunicationState.Faulted) && !(client is System.ServiceModel.IDuplexContextChannel))
                        (client as System.ServiceModel.Channels.IChannel).Close();
                    else
                        (client as System.ServiceModel.Channels.IChannel).Abort();
                }
                catch (Exception)
                {
                    (client as System.ServiceModel.Channels.IChannel).Abort();
                }
                finally
                {
                    // Dispose runs whether Close, Abort or neither succeeded, unless the channel is
                    // already closed (there it would only close again).
                    if (client != null && (client as System.ServiceModel.Channels.IChannel).State != System.ServiceModel.CommunicationState.Closed)
                        (client as System.IDisposable).Dispose();
                }
        }
    }
}
