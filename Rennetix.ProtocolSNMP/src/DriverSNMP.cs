/*
 * Drives SNMP access to one IP endpoint without holding a connection. Connect and Open always
 * succeed, IsConnected is always true, and the stream-style Send, Receive and ClearInputBuffer
 * throw NotSupportedException. Each instance builds its own ManagerSlave over the manager of the
 * DriverSNMPMgr singleton and limits that slave's socket with RECEIVE_TIME_OUT; ProtocolSNMP sends
 * its requests through SlaveManager. WaitMutex and ReleaseMutex guard the driver with a
 * per-instance mutex, and LoadMibs feeds MIB files into the Mib of the slave's manager.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Rennetix.DriverEther;
using Rennetix.Driver;
using Dart.Snmp;
using log4net;
using System.Threading;


namespace Rennetix.ProtocolSNMP
{
    public class DriverSNMP : Driver.Driver
    {
        private ILog _log = LogManager.GetLogger(typeof(DriverSNMP));

        #region const
        /// <summary>
        /// Receive wait given to the slave socket in the constructor, so it limits each receive
        /// made through SlaveManager.
        /// </summary>
        private const int RECEIVE_TIME_OUT = 1500;
        #endregion const

        #region fields
        private DriverEtherCfg m_Cfg;
        /// <summary>
        /// Created unnamed in the constructor, so it orders only callers that share this driver
        /// instance. A Mutex is owned by the thread that acquired it, so the release must run on
        /// that thread.
        /// </summary>
        private Mutex _mutex;
        private ManagerSlave _slaveManager;
        #endregion fields

        #region constructor, destructor

        /// <summary>
        /// The configuration is expected to be a DriverEtherCfg, because ToString and the mutex
        /// logging cast Config to it and read IpEndPoint.
        /// </summary>
        public DriverSNMP(DriverCfg driverCfg)
            : base(driverCfg, DriverSNMPMgr.Instance)
        {
            _mutex = new Mutex();

            m_Cfg = Config as DriverEtherCfg;
            _slaveManager = new ManagerSlave(DriverSNMPMgr.Instance.Manager);
            _slaveManager.Socket.ReceiveTimeout = RECEIVE_TIME_OUT;
        }
#endregion constructor, destructor

        #region properties
        public ManagerSlave SlaveManager { get { return _slaveManager; } set { _slaveManager = value; } }
        #endregion properties

        #region public methods
        /// <summary>
        /// Each non-empty path is opened read-only and parsed. An open or parse failure is logged
        /// and that file is skipped. GenerateNodes runs once after the loop whether or not any file
        /// parsed, and its own failure is only logged.
        /// </summary>
        public void LoadMibs(List<string> files)
        {
            FileStream stream = null;
            for (int i = 0; i < files.Count; i++)
            {
                if (files[i] != null && !string.IsNullOrEmpty(files[i]))
                {

                    try
                    {
                        stream = new System.IO.FileStream(files[i], System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        SlaveManager.Manager.Mib.Parse(stream);
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat("Error to open or Parsing Mib {0}", files[i] + " : " + e.Message.ToString());
                    }
                    if (stream != null)
                    {
                        stream.Close();
                    }

                }
            }
            try
            {
                SlaveManager.Manager.Mib.GenerateNodes();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Error Loading Mibs {0}", e.Message);
            }

        }
        #endregion public methods

        #region IDevice

        /// <summary>
        /// There is nothing to open, because each request is a self-contained exchange through
        /// SlaveManager.GetResponse.
        /// </summary>
        public override bool Connect()
        {
            return true;
        }

        public override void Disconnect()
        {

        }

        public override bool Open()
        {
            return true;
        }

        public override void Close()
        {
            Disconnect();
        }

        public override void Send(string s_to_send)
        {
            throw new NotSupportedException();
        }

        public override string Receive(string s_until)
        {
            throw new NotSupportedException();
        }

        public override void ClearInputBuffer()
        {
            throw new NotSupportedException();
        }

        public override bool IsConnected { get { return true; } }


        public override string ToString()
        {
            return (Config as DriverEtherCfg).IpEndPoint.ToString();
        }
        #endregion IDevice

        /// <summary>
        /// Blocks for up to MAX_WAIT_MUTEX and returns false on timeout. It also returns false when
        /// no mutex exists.
        /// </summary>
        protected override bool WaitMutex()
        {

               bool waitresult = false;

            if (_mutex != null)
            {
                _log.DebugFormat("Wait Driver {0}", (Config as DriverEtherCfg).IpEndPoint.ToString());
                waitresult = _mutex.WaitOne(MAX_WAIT_MUTEX, false);
                if (waitresult == false)
                {
                    _log.WarnFormat("Driver timeout occur on: {0}", (Config as DriverEtherCfg).IpEndPoint.ToString());
                }
                else
                {
                    _log.DebugFormat("Use Driver {0}", (Config as DriverEtherCfg).IpEndPoint.ToString());
                }
            }

            return waitresult;
        }

        /// <summary>
        /// Must pair with a successful WaitMutex on the same thread, because releasing a mutex the
        /// thread does not own throws ApplicationException.
        /// </summary>
        protected override void ReleaseMutex()
        {
            if (_mutex != null)
            {
                _log.DebugFormat("Release Driver {0}", (Config as DriverEtherCfg).IpEndPoint.ToString());
                _mutex.ReleaseMutex();
            }
        }
    }
}
