/*
 * Drives a device over one TCP connection, reached at the address and port of a DriverEtherCfg.
 * The shared DriverTcpMgr instance is handed to the base driver. Each socket operation runs
 * between GetProtection and ReleaseProtection, and the WaitMutex and ReleaseMutex overrides back
 * them with a per-instance Mutex. Open only reports the state; Connect replaces any existing
 * socket with a fresh TcpClient and waits at most five seconds for it to connect, and Disconnect
 * closes it and clears the field. Send writes ASCII text, while Dispose closes the socket and the
 * mutex.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using log4net;
using Rennetix.Driver;

namespace Rennetix.DriverEther
{
    public class DriverTcp : Driver.Driver, IDisposable
    {

         /// <summary>
         /// Milliseconds, applied to every new socket by CreateSocket.
         /// </summary>
         public readonly int RECEIVE_TIMEOUT = 1500;
    
         public readonly int SEND_TIMEOUT = 1500;

        private ILog m_Log = LogManager.GetLogger(typeof(DriverTcp));

        /// <summary>
        /// Null before the first Connect, after Disconnect and after a failed Connect; each Connect
        /// replaces it.
        /// </summary>
        protected TcpClient m_tcpClient;

        private bool m_disposed;
        private Mutex m_mutex;

        private void Init()
        {
            m_mutex = new Mutex();
            m_disposed = false;
        }

        #region DriverGeneric members
        public DriverTcp(DriverCfg Cfg)
            : base(Cfg as DriverEtherCfg, DriverTcpMgr.Instance)
        {
            Init();
        }

        public override void ClearInputBuffer()
        {
            if (GetProtection())
            {
                try
                {
                    if (m_tcpClient != null && m_tcpClient.Connected)
                    {
                        if (m_tcpClient.GetStream().DataAvailable)
                        {
                        }
                    }
                }
                finally
                {
                    ReleaseProtection();
                } 
            }
        }

        protected TcpClient CurrentTcpClient
        {
            get
            {
                return m_tcpClient;
            }
        }

        protected override bool WaitMutex()
        {
            bool success = false;
            if (m_mutex != null)
            {
                m_Log.DebugFormat("Wait Driver {0}", this);
                // MAX_WAIT_MUTEX comes from the base driver; a timeout returns false, so callers
                // skip their work instead of blocking.
                success = m_mutex.WaitOne(MAX_WAIT_MUTEX, false);
                if (!success)
                    m_Log.WarnFormat("Driver timeout occur on: {0}", this);
                else
                    m_Log.DebugFormat("Use Driver {0}", this);
            }

            return success;
        }

        protected override void ReleaseMutex()
        {
            if (m_mutex != null)
            {
                m_Log.DebugFormat("Release Driver {0}", this);
                // Mutex.ReleaseMutex throws ApplicationException if the calling thread does not
                // own the mutex, so this must follow a successful WaitMutex on the same thread.
                m_mutex.ReleaseMutex();
            }
        }
        #endregion

        #region Drivermanager members

        ///<summary>
        /// Open is not actually used as a connection open 
        /// The main reason is that open is called once when the driver is created
        /// As there is only one driver instance by IP@ and as this instance can be shared with several devices, this method can not be used
        /// The connection open is effectively done by the connect method that is recalled when a device is again using the same driver after a disconnection
        ///</summary>
        public override bool Open()
        {
            return IsConnected;
        }

        public override void Close()
        {
        }

        #endregion

        public int SendTimeout
        {
            // Both timeout properties forward to m_tcpClient and throw NullReferenceException
            // while no client exists, that is before Connect or after Disconnect.
            get { return m_tcpClient.SendTimeout; }
            set { m_tcpClient.SendTimeout = value; }
        }

        public int ReceiveTimeout
        {
            get { return m_tcpClient.ReceiveTimeout; }
            set { m_tcpClient.ReceiveTimeout = value; }
        }

        public override bool Connect()
        {
            bool result = false;
            // Connect calls Disconnect while still holding protection. A Mutex can be acquired
            // again by the thread that owns it, as long as each acquisition is released.
            if (!GetProtection())
                return result;
            try
            {
                // close a previous connexion (shouldn't exist)
                Disconnect();
    
                // The new socket is created before the endpoint is checked, so a config without an
                // endpoint leaves an unconnected client in m_tcpClient.
                m_tcpClient = CreateSocket();
                
                DriverEtherCfg config = Config as DriverEtherCfg; 

                if (config.IpEndPoint != null)
                {
                    m_Log.DebugFormat("Connect (before) {0}", DateTime.Now);
                    // The address comes from the endpoint, but the port is read from the config,
                    // which holds the same value because the endpoint is rebuilt on each Port
                    // change.
                    IAsyncResult connexionResult = m_tcpClient.BeginConnect(config.IpEndPoint.Address, config.Port, null, null);
             
                    // wait connexion until timeout expired
                    result = connexionResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5), false) && m_tcpClient.Connected;

                    if (!result)
                    {
                        // close the ip connect even it is not possible to know what happened
                        Disconnect();
                    }
                    else
                    {
                        // close the wait connexion facilities
                        m_tcpClient.EndConnect(connexionResult);
                    }
                    m_Log.DebugFormat("Connect (after) {0}::Result={1}", DateTime.Now, result);
                }
                else
                {
                    m_Log.Error("Impossible to connect to the tcp client because the endPoint is not valid : bad IPaddress or port");
                }
            }
            catch (SocketException error)
            {
                m_Log.Error("SocketException: Problem during the TCP connection message", error);

            }
            catch (Exception error)
            {
                m_Log.Error("Exception:Problem during the TCP connection message", error);
            }
            finally
            {
                m_Log.InfoFormat("Connect::Driver={0}::Result = {1}", this, result);
                ReleaseProtection();
       }
            return result;
        }

        private TcpClient CreateSocket()
        {
            TcpClient socket = new TcpClient();
            
            // Disables Nagle buffering so short device messages are sent at once instead of being
            // batched.
            socket.NoDelay = true;

            socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);

            socket.ReceiveTimeout = RECEIVE_TIMEOUT;

            socket.SendTimeout = SEND_TIMEOUT;

            return socket;
        }

        private static void SetKeepAlive(Socket s, bool on, uint time, uint interval)
        {

            uint dummy = 0;

            // Marshal.SizeOf of a uint is 4, so this builds a 12-byte buffer holding the on flag,
            // the time and the interval at offsets 0, 4 and 8.
            byte[] inOptionValues = new byte[Marshal.SizeOf(dummy) * 3];

            BitConverter.GetBytes((uint)(on ? 1 : 0)).CopyTo(inOptionValues, 0);

            BitConverter.GetBytes(time).CopyTo(inOptionValues, Marshal.SizeOf(dummy));

            BitConverter.GetBytes(interval).CopyTo(inOptionValues, Marshal.SizeOf(dummy) * 2);



            // KeepAliveValues takes this Windows keep-alive structure; the time and interval are
            // in milliseconds.
            int result = s.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);

        }

        public override bool IsConnected
        {
            get
            {
                bool result = false;

                // Returns false when protection cannot be obtained within the wait limit, even if
                // the socket is connected.
                if (GetProtection())
                {
                    if (m_tcpClient != null)
                    {
                        // TcpClient.Connected reflects the last I/O operation, so a peer that has
                        // gone away can still read as connected until a send fails.
                        result = m_tcpClient.Connected;
                    }
                    ReleaseProtection();
                }

                return result;
            }
        }

        public override void Disconnect()
        {
            if (!GetProtection())
                return;
            try
            {
                if (m_tcpClient != null)
                {
                    // Close and the null assignment are both done under protection, so other
                    // guarded methods never see a closed client that is still stored.
                    m_tcpClient.Close();
                    m_tcpClient = null;
                    m_Log.InfoFormat("Disconnect::Driver={0}", this);
                }
            }
            catch (Exception error)
            {
                m_Log.Error(String.Format("Problem during the TCP Disconnect::Driver={0}", this), error);
            }
            finally
            {
                ReleaseProtection();
            }
        }


        public override void Send(String s_to_send)
        {
            if (GetProtection())
            {
                try
                {
                    // When the socket is missing or disconnected, the message is dropped without
                    // error; callers learn of it only through IsConnected.
                    if (m_tcpClient != null && m_tcpClient.Connected)
                    {
                        // send the device message
                        byte[] outStream = System.Text.Encoding.ASCII.GetBytes(s_to_send);
                        m_tcpClient.GetStream().Write(outStream, 0, outStream.Length);
                    }
                }
                catch (SocketException)
                {
                }
                finally
                {
                    ReleaseProtection();
                }
            }
        }
    
        public override string Receive(string s_until)
        {
            // Only sending is offered; any caller of Receive gets NotSupportedException.
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            string result = String.Empty;

            DriverEtherCfg config = Config as DriverEtherCfg; 
            
            if (config != null)
            {
                if (config.IpEndPoint != null)
                    result = config.IpEndPoint.ToString();
            }

            return result;
        }

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                // Managed objects are closed only when called from Dispose(); the fields are
                // cleared on both paths.
                if (disposing)
                {
                    if (m_tcpClient != null)
                    {
                        m_tcpClient.Close();
                    }
                    m_mutex.Close();
                }
                
                m_tcpClient = null;
                // With the mutex null, WaitMutex returns false and ReleaseMutex does nothing, so
                // guarded calls after disposal skip their work.
                m_mutex = null;
                // Makes a second Dispose call a no-op.
                m_disposed = true;
            }
        }
        #endregion
    }
}
