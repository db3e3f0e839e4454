/*
 * Connects to the concentrator service over a WCF duplex channel and acts as that channel's
 * callback object. InitService builds a channel factory, first from the configured client endpoint
 * and otherwise from a net.tcp binding built from DcsIpAddress and DcsIpPort. It then creates and
 * opens a channel, retrying once with a doubled timeout after a communication or timeout failure.
 * The factory lives in the inherited m_channelFactory and is reused by later calls while it is
 * non-null, and the opened channel is kept in m_client. Dispose releases that channel before
 * closing the factory.
 */
using Rennetix.ConcentratorWCFSvc;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;
using System;
using System.Diagnostics;
using System.ServiceModel;
using log4net;

namespace Rennetix.DCSClient
{
    /// <summary>
    /// Multiple lets WCF run callbacks on this object concurrently. Because no synchronization
    /// context is used, callbacks are not marshalled onto the creating thread, such as a UI thread.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode =ConcurrencyMode.Multiple,UseSynchronizationContext = false)]
    public class ConcWCFClientTCP : ConcWCFClientBase, ConcentratorWCFSvc.IConcentratorEventsCallback, IDisposable
    {
        /// <summary>
        /// Targets the loopback address with an empty port. The port is only used when the net.tcp
        /// fallback factory is built.
        /// </summary>
        public ConcWCFClientTCP() : this(new System.Net.IPAddress(new byte[] { 127, 0, 0, 1 }).ToString())
        {
        }
        public ConcWCFClientTCP(string dcsAddress) : this(dcsAddress,string.Empty) 
        {
        }
        public ConcWCFClientTCP(string dcsAddress,string dcsPort):base(dcsAddress,dcsPort)
        {
        }
        public override IWCFService InitService()
        {
            // Passes this instance as the callback object, so server notifications arrive at this
            // class's IConcentratorEventsCallback methods.
            return InitService(this);
            
        }
        /// <summary>
        /// Delay (in seconds) before a client times out while connecting to DCS
        /// </summary>
        private const ushort INITIAL_TIMEOUT = 60;


        /// <summary>
        /// Channel returned by InitService. It is null until an open succeeds and is set back to
        /// null after each failed attempt.
        /// </summary>
        private ConcentratorWCFSvc.IConcWCFServiceEx1 m_client = null;
        /// <summary>
        /// With a value of 2, a channel that fails to open is tried at most twice.
        /// </summary>
        private readonly ushort MAX_RETRY_CNX = 2;

        ILog m_Log = LogManager.GetLogger(typeof(ConcWCFClientTCP));
       
        public ConcentratorWCFSvc.IConcWCFServiceEx1 InitService(object win_inst)
        {
            // retry counts failed opens. timeout is the Open limit in seconds: it is read from the
            // binding on the first attempt and doubled after each failure, so an OpenTimeout of 60
            // s gives 60 and then 120.
            ushort retry = 0;
            Int32 timeout = 0;
            string exceptionMessage = string.Empty;
            bool retrying;
            do
            {

                // A factory built by an earlier call is reused. Only when none exists is the
                // configured endpoint tried, then the net.tcp fallback.
                if (m_channelFactory == null)
                {
                    CreateChannelFactory(win_inst, @"DcsClientCurrentEndPoint");
                }
                if (m_channelFactory == null)
                {
                    CreateChannelFactory(win_inst);
                }
                if (m_channelFactory != null)
                {
                    m_channelFactory.Faulted += new EventHandler(ChannelFactoryFaulted);
                    try
                    {

                        if (timeout == 0)
                        {
                            timeout = GetInitialTimeout();
                        }
                        var sw=Stopwatch.StartNew();    
                        KnownTypesBehaviorAttribute.Apply(m_channelFactory.Endpoint);
                        m_client = (m_channelFactory as DuplexChannelFactory<ConcentratorWCFSvc.IConcWCFServiceEx1>).CreateChannel();

                        (m_client as System.ServiceModel.Channels.IChannel).Open(TimeSpan.FromSeconds(timeout));
                        m_Log.InfoFormat("Open channel::Address={0}::Time elapsed={1}", m_channelFactory.Endpoint.Address, sw.ElapsedMilliseconds);
                    }
                    catch (CommunicationException ex)
                    {
                        m_Log.Error($"CommunicationException::Retry={retry}::Timeout={timeout}", ex);

                        retry++;
                        m_client = null;
                        exceptionMessage = ex.Message;
                        timeout *= 2;
                    }
                    catch (TimeoutException ex)
                    {
                        m_Log.Error($"TimeoutException::Retry={retry}::Timeout={timeout}", ex);
                        retry++;
                        m_client = null;
                        exceptionMessage = ex.Message;
                        timeout *= 2;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure stops the loop at once and is rethrown wrapped in
                        // ConcCommException.
                        m_Log.Error($"Exception::Retry={retry}::Timeout={timeout}",ex);
                        retry = MAX_RETRY_CNX;
                        throw new Services.Exception.ConcCommException("Impossible to create or open channel", ex);
                    }
                }
                // Loops only after a caught communication or timeout failure while attempts
                // remain. If neither factory could be built, retry stays 0 and the method goes
                // straight to the throw below.
                retrying = m_client == null && retry > 0 && retry < MAX_RETRY_CNX;

            } while (retrying);
            if (m_client == null)
            {
                // Reached when no factory could be built or every attempt failed. The message
                // carries the last failure's text.
                throw new Services.Exception.ConcCommException("Impossible to create or open channel Exception:"+ exceptionMessage);
            }

            return m_client;
        }
        private int GetInitialTimeout()
        {
            int result = INITIAL_TIMEOUT;
            try
            {
                // OpenTimeout is truncated to whole seconds. A null endpoint or binding falls back
                // to INITIAL_TIMEOUT.
                result = (Int32)m_channelFactory.Endpoint.Binding.OpenTimeout.TotalSeconds;
            }
            catch (NullReferenceException)
            {
                result = INITIAL_TIMEOUT;
            }

            return result;
        }

        private void CreateChannelFactory(object implementation, string endPointConfigurationName)
        {
            try
            {
                // Loads the client endpoint named DcsClientCurrentEndPoint from configuration. Any
                // exception leaves the factory null, so the caller falls back to net.tcp.
                m_channelFactory = new DuplexChannelFactory<ConcentratorWCFSvc.IConcWCFServiceEx1>(
                    new InstanceContext(implementation),@"DcsClientCurrentEndPoint");
            }
            catch (Exception)
            {
                m_channelFactory = null;
            }
            if (m_channelFactory != null)
            {
                m_channelFactory.Endpoint.Address = new EndpointAddress(m_channelFactory.Endpoint.Address.Uri.ToString().Replace(@"127.0.0.1", DcsIpAddress));

                var dualHttpBinding = m_channelFactory.Endpoint.Binding as WSDualHttpBinding;
                if (dualHttpBinding!=null)
                {
                    // A dual HTTP binding needs a client address that the server can call back on.
                    // It uses this machine's host name and a port that FindUnusedPort found free.
                    dualHttpBinding.ClientBaseAddress = new Uri(string.Format(@"http://{0}:{1}",System.Net.Dns.GetHostName(),FindUnusedPort()));
                }
            }
        }
        /// <summary>
        /// Runs when the factory faults. It logs the sender and event, then aborts the factory.
        /// </summary>
        private void ChannelFactoryFaulted(object sender, EventArgs e)
        {
            m_Log.ErrorFormat("ChannelFactoryFaulted:Sender={0}::Event={1}",sender,e);    
            m_channelFactory.Abort();
        }
        private void CreateChannelFactory(object implementation)
        {
            ////////////////////////////// le type de binding
            // pour l'interopérabilité avec les clients utilisant TCP
            var binding = new NetTcpBinding(@"netTcp");
            ////////////////////////////// l'address du endpoint
            // l'addresse du endpoint publié

            var endpointAddress = new EndpointAddress(string.Format(@"{0}{1}:{2}{3}",@"net.tcp://",DcsIpAddress, DcsIpPort, @"/Rennetix.ConcentratorWCFSvc"));
            try
            {
                m_channelFactory = new DuplexChannelFactory<ConcentratorWCFSvc.IConcWCFServiceEx1>(new InstanceContext(implementation), binding, endpointAddress);
            }
            catch (Exception)
            {
                m_channelFactory = null;
            }
        }
        public void NotifyDiagnosticEvent(Rennetix.Services.Diagnostic.IDiagnostic new_value)
        {
            
        }

        public void NotifyServiceValueChanged(string s_device, string s_service, Rennetix.Services.CValue new_value)
        {
            
        }

        /// <summary>
        /// Releases nothing when the factory is already null, including the client channel.
        /// </summary>
        public void Dispose()
        {
            if (m_channelFactory != null)
            {
                try
                {
                    // The client channel is released first (a factory closes the duplex channels it
                    // still holds the slow way under Mono). The factory is closed only when it is
                    // open or opening; the client channel is released whether or not that close
                    // succeeds, and the factory reference is always cleared.
                    ConcWCFClientBase.ReleaseService(m_client);
                    if (m_channelFactory.State == CommunicationState.Opened || m_channelFactory.State == CommunicationState.Opening) m_channelFactory.Close();
                    m_channelFactory = null;
                }
                catch (Exception)
                {
                    ConcWCFClientBase.ReleaseService(m_client);
                    m_channelFactory = null;
                }  
            }
        }
    }
}
