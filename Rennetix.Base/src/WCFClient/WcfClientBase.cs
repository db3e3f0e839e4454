/*
 * Holds at most one channel factory and one channel for T at a time. Contract is lazy: the first
 * read, and any read after ReleaseService or Dispose, calls InitService. InitService tears down
 * the old pair, then builds a factory from the named endpoint of the application's configuration
 * or, when a path was given, from that file's endpoint and binding. EndPointIpAddress swaps only
 * the host, keeping scheme, port and path. Dispose only releases, so the object can open a new
 * channel afterwards.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace Rennetix.WCFClient.Base
{
    /// <summary>
    /// A WCF client over ChannelFactory&lt;T&gt;, built from a named client endpoint of the
    /// application's configuration or of the configuration file given. Contract opens the channel
    /// on first use and keeps it until ReleaseService or Dispose; EndPointIpAddress, set before
    /// InitService, replaces the host of the configured address.
    /// </summary>
    public abstract class WcfClientBase<T> : IDisposable where T : class
    {
        private readonly string m_endPointName;
        private readonly string m_configPath;
        private ChannelFactory<T> m_factory;
        private T m_contract;

        protected WcfClientBase(string endPointName)
            : this(endPointName, null)
        {
        }

        protected WcfClientBase(string endPointName, string configPath)
        {
            m_endPointName = endPointName;
            m_configPath = configPath;
        }

        public string EndPointIpAddress { get; set; }

        public T Contract
        {
            get { return m_contract ?? InitService(); }
        }

        public T InitService()
        {
            // Releasing first means repeated calls never leave an older factory or channel open.
            ReleaseService();
            m_factory = string.IsNullOrEmpty(m_configPath) ? new ChannelFactory<T>(m_endPointName) : CreateFactoryFromFile();
            if (!string.IsNullOrEmpty(EndPointIpAddress))
            {
                var address = m_factory.Endpoint.Address;
                var uri = new UriBuilder(address.Uri) { Host = EndPointIpAddress }.Uri;
                m_factory.Endpoint.Address = new EndpointAddress(uri, address.Identity, address.Headers);
            }
            m_contract = m_factory.CreateChannel();
            return m_contract;
        }

        public void ReleaseService()
        {
            var channel = m_contract as ICommunicationObject;
            // Cleared before closing, so a later Contract read builds a new channel instead of
            // returning the closed one.
            m_contract = null;
            Close(channel);
            Close(m_factory);
            m_factory = null;
        }

        public void Dispose()
        {
            ReleaseService();
        }

        private static void Close(ICommunicationObject communicationObject)
        {
            if (communicationObject == null)
            {
                return;
            }
            try
            {
                // A faulted object cannot be closed gracefully, so it is aborted; a Close that
                // throws also falls back to Abort.
                if (communicationObject.State == CommunicationState.Faulted)
                    communicationObject.Abort();
                else
                    communicationObject.Close();
            }
            catch (Exception)
            {
                communicationObject.Abort();
            }
        }

        private ChannelFactory<T> CreateFactoryFromFile()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = m_configPath };
            var configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            var serviceModel = ServiceModelSectionGroup.GetSectionGroup(configuration);
            var endpoint = serviceModel.Client.Endpoints.Cast<ChannelEndpointElement>().FirstOrDefault(e => e.Name == m_endPointName);
            if (endpoint == null)
            {
                throw new InvalidOperationException(string.Format("No client endpoint '{0}' in {1}", m_endPointName, m_configPath));
            }
            // The endpoint's binding name picks a binding collection whose BindingType is created
            // with defaults; a matching named binding configuration then overrides those defaults.
            var bindings = serviceModel.Bindings[endpoint.Binding];
            var binding = (Binding)Activator.CreateInstance(bindings.BindingType);
            var bindingConfiguration = bindings.ConfiguredBindings.FirstOrDefault(b => b.Name == endpoint.BindingConfiguration);
            if (bindingConfiguration != null)
            {
                bindingConfiguration.ApplyConfiguration(binding);
            }
            return new ChannelFactory<T>(binding, new EndpointAddress(endpoint.Address));
        }
    }
}
