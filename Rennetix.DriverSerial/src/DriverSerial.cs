/*
 * Drives one serial port for the Rennetix driver framework. The constructor builds a SerialPort
 * and a Mutex, then copies the port name, baud rate, data bits, parity, stop bits and fixed
 * timeouts from a DriverSerialCfg onto the port. Connect, Disconnect, Send and both Receive
 * overloads each do their port work only between a successful GetProtection and ReleaseProtection,
 * so callers sharing one instance take turns on the line. WaitMutex and ReleaseMutex override
 * base-class hooks with a timed wait on that mutex and its release. Dispose closes the port and
 * mutex and nulls both fields, after which the guarded port methods skip their work.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Threading;

using Rennetix.Driver;

using log4net;

namespace Rennetix.DriverSerial
{
public class DriverSerial : Driver.Driver, IDisposable
{
    #region constructor destrcutor
    #region constructor destrcutor
        /// <summary>
        /// Logger for this type; records each port open and close with the port name.
        /// </summary>
        private ILog m_Log = LogManager.GetLogger(typeof(DriverSerial));

       /// <summary>
       /// Passes the shared DriverSerialMgr singleton to the base constructor. Init must run before
       /// InitWithConfig because InitWithConfig writes to m_port.
       /// </summary>
       public DriverSerial(DriverCfg driverCfg)
               :base(driverCfg, DriverSerialMgr.Instance)
       {
               Init();
               InitWithConfig();
       }  

        /// <summary>
        /// Creates the port object unopened and a mutex owned by no thread; the port stays closed
        /// until Connect is called.
        /// </summary>
        private void Init()
        {
            m_port = new SerialPort();
            m_mutex = new Mutex();
            m_disposed = false;
        }

    #endregion
    #endregion	
         /// <summary>
         /// Applies the current Config to the port. SerialPort refuses a new PortName while open,
         /// so an open port is closed first and reopened at the end. Reopening happens after
         /// ReleaseProtection because Connect takes the protection itself. If Config is not a
         /// DriverSerialCfg the port keeps its previous settings. If protection is not obtained
         /// nothing changes and no reconnect happens.
         /// </summary>
         protected override void InitWithConfig()
        {
            bool was_connected = false;
             if (GetProtection())
             {
                 try
                 {
                    if (IsConnected)
                    {
                        was_connected = true;
                        if (m_port != null &&
                            m_port.IsOpen)
                        {
                            m_port.Close();
                            m_Log.InfoFormat("Close port {0}", m_port.PortName);
                        }
                    }               

                     if ((Config != null) && (Config is DriverSerialCfg))
                     {
                         m_port.PortName = (Config as DriverSerialCfg).Port;
                         m_port.BaudRate = (Config as DriverSerialCfg).BaudRate;
                         // DataBits is stored unsigned in the config; SerialPort accepts only 5 to
                         // 8, so other values make this assignment throw.
                         m_port.DataBits = (int)(Config as DriverSerialCfg).DataBits;
                         m_port.Parity = (Config as DriverSerialCfg).Parity;
                         m_port.StopBits = (Config as DriverSerialCfg).StopBits;
                         // Timeouts are in milliseconds: a read waits up to 1000 and a write up to
                         // 2000 before SerialPort throws TimeoutException.
                         m_port.ReadTimeout = SERIAL_DRIVER_READ_TIMEOUT_COMMUNICATION;
                        m_port.WriteTimeout = SERIAL_DRIVER_WRITE_TIMEOUT_COMMUNICATION;
                    }

                 }
                 finally
                 {
                     ReleaseProtection();
                 }
             }

             if (was_connected)
            {
                Connect();
            }
        }
    #region properties	 																  	

        #region Port
        /// <summary>
        /// Gives subclasses the underlying port; it is null after Dispose.
        /// </summary>
        protected SerialPort Port
        {
            get
            {
                return m_port;
            }
        }
        #endregion	

    #endregion	
    #region methode abstract functions implementation																	  

        #region WaitMutex																  
        /// <summary>
        /// Waits at most MAX_WAIT_MUTEX milliseconds and returns false on timeout rather than
        /// blocking forever. It also returns false once Dispose has nulled the mutex.
        /// </summary>
        protected override bool WaitMutex()
        {
            bool result = false;
            if (m_mutex != null)
            {
                result = m_mutex.WaitOne(MAX_WAIT_MUTEX, false);//avoid deadlock				
            }
            return result;
        }
        #endregion	

        #region ReleaseMutex																  
        /// <summary>
        /// A Mutex can be released only by the thread that acquired it, so this must pair with a
        /// successful WaitMutex on the same thread.
        /// </summary>
        protected override void ReleaseMutex()
        {
            if (m_mutex != null)
            {
                m_mutex.ReleaseMutex();
            }
        }
        #endregion	

        /// <summary>
        /// Callers must already hold the protection. Returns true at once when the port is open.
        /// Otherwise it opens the port only when a DriverSerialCfg is set and reports IsOpen
        /// afterwards. Exceptions from Open, such as a missing or busy port, propagate to the
        /// caller.
        /// </summary>
        private bool ConnectWithoutProtection()
        {
            bool is_connected = false;

            if (m_port != null && m_port.IsOpen)
            {
                // deja connecte
                is_connected = true;
            }
            else
            {
                is_connected = (m_port != null)
                            && (Config != null)
                            && (Config is DriverSerialCfg);
                if (is_connected)
                {
                    m_port.Open();
                    m_Log.InfoFormat("Open port {0}", m_port.PortName);
                    is_connected = m_port.IsOpen;
                }
            }
            return is_connected;
        }

        #region Connect																  
        /// <summary>
        /// Returns false when protection is not obtained; the finally releases it even when opening
        /// the port throws.
        /// </summary>
        public override bool Connect()
        {
            bool is_connected = false;

            if (GetProtection())
            {
                try
                {
                    is_connected = ConnectWithoutProtection();
                }
                finally
                {
                    ReleaseProtection();
                }
            }
            return is_connected;
        }
        #endregion	

        #region Disconnect																  
        /// <summary>
        /// A port that is already closed is left alone, so repeated calls do nothing further.
        /// </summary>
        public override void Disconnect()
        {
            if (GetProtection())
            {
                try
                {

                    if (m_port != null
                      && m_port.IsOpen)
                    {
                        m_port.Close();
                        m_Log.InfoFormat("Close port {0}", m_port.PortName);
                    }
                }
                finally
                {
                    ReleaseProtection();
                }
            }
        }
        #endregion	

        #region IsConnected																  
        /// <summary>
        /// Reads the port state directly without taking the protection; returns false after
        /// Dispose.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                bool connected = false;
                if (m_port != null)
                {
                    connected = m_port.IsOpen;
                }
                return connected;
            }
        }
        #endregion	

        #region Open																  
        /// <summary>
        /// Does not open anything; it only reports whether Connect already opened the port.
        /// </summary>
        public override bool Open()
        {
            return IsConnected;
        }
        #endregion	

        #region Close																  
        /// <summary>
        /// Left empty: Disconnect is what closes the port.
        /// </summary>
        public override void Close()
        {
        }
        #endregion	

        #region Send																  
        /// <summary>
        /// Writes the text using the port's encoding. The text is dropped when the port is closed
        /// or protection is not obtained. A write timeout after 2000 ms is swallowed, so the caller
        /// gets no signal in any of these cases.
        /// </summary>
        public override void Send(string s_to_send)
        {
            if (GetProtection())
            {
                try
                {
                    if (m_port != null
                      && m_port.IsOpen)
                    {
                        m_port.Write(s_to_send);
                    }
                }
                catch (TimeoutException)
                {
                }
                finally
                {
                    ReleaseProtection();
                }
            }
        }
        #endregion	

        #region Receive																  
        /// <summary>
        /// Reads up to the delimiter s_until, which SerialPort removes from the buffer and leaves
        /// out of the result. For example, incoming "OK\r\nX" with s_until "\r\n" returns "OK" and
        /// leaves "X" buffered. Returns null when the port is closed, protection is not obtained,
        /// or the delimiter has not arrived within 1000 ms.
        /// </summary>
        public override string Receive(string s_until)
        {
            string r_received = null;

            if (GetProtection())
            {
                try
                {
                    if (m_port != null
                      && m_port.IsOpen)
                    {
                        r_received = m_port.ReadTo(s_until);
                    }
                }
                catch (TimeoutException)
                {
                }
                finally
                {
                    ReleaseProtection();
                }
            }

            return r_received;
        }

        /// <summary>
        /// Drains whatever has arrived, pausing 200 ms after each chunk so bytes still in transit
        /// join the result. The loop ends at the first check that finds the buffer empty. Returns
        /// null, not an empty string, when nothing was waiting.
        /// </summary>
        public string Receive()
        {
            string r_received = null;			

            if (GetProtection())
            {
                try
                {
                    if (m_port != null
                      && m_port.IsOpen)
                    {
                        while (m_port.BytesToRead > 0)
                        {
                            // Concatenating onto null yields just the new text, so the first chunk
                            // needs no special case.
                            r_received = r_received + m_port.ReadExisting();
                            Thread.Sleep(200);
                        }
                    }
                }
                catch (TimeoutException)
                {
                }
                finally
                {
                    ReleaseProtection();
                }
            }

            return r_received;
        }

        #endregion	
        /// <summary>
        /// Discards received but unread bytes without taking the protection.
        /// </summary>
        public override void ClearInputBuffer()
        {
            if (m_port != null
                && m_port.IsOpen)
            {
                m_port.DiscardInBuffer();
            }
        }

        /// <summary>
        /// Discards bytes that are queued but not yet transmitted.
        /// </summary>
        public override void ClearOutputBuffer()
        {
            if (m_port != null
               && m_port.IsOpen)
            {
                m_port.DiscardOutBuffer();
            }
        }

        public override string ToString()
        {
            return m_port.PortName;
        }

    #endregion		

	#region IDispose implemented
		public void Dispose()
		{
            // Passes true so the port and mutex are released along with the fields.
            Dispose(true);
			// Prevent GC Finalize() from disposing again.
			GC.SuppressFinalize(this);
		}
	#endregion
    #region private variable
        private bool m_disposed = false;
        // Implementaion of dispose
        protected virtual void Dispose(bool disposing)
        {
            // m_disposed makes second and later calls do nothing. The port is closed before it is
            // disposed to end any open session. The fields are nulled even when disposing is
            // false, so the other methods' null checks treat the driver as gone.
            if (!m_disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    if (m_port != null)
                    {
                        m_port.Close();
                        m_port.Dispose();
                    }
                    if (m_mutex != null)
                    {
                        m_mutex.Close();
                    }
                }

                m_port = null;
                m_mutex = null;

                m_disposed = true;
            }
        }

        private const int SERIAL_DRIVER_READ_TIMEOUT_COMMUNICATION = 1000;
        private const int SERIAL_DRIVER_WRITE_TIMEOUT_COMMUNICATION = 2000;

        private Mutex m_mutex = null;
        private SerialPort m_port = null;
    #endregion		
}// end of DriverSerial
}//end of namespace
