/*
 * Serves discovery results and a cross-domain policy document over web operations. AutoDiscovery
 * puts the device list held by AutoDiscoveryManager.Instance into a result that always reports
 * success, then writes that device tree to the debug log. GetSilverlightPolicy reads
 * crossdomain.xml and passes its markup to StringToStream, which sets the XML content type on the
 * current outgoing response.
 */
using log4net;
using Rssdp;
using Ixvetia.DiscoveryService.Policies;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel.Web;
using System.Text;
using System.Xml;

namespace Ixvetia.DiscoveryService
{
    public class AutoDiscoveryService : IAutoDiscoveryService, IPolicyRetriever
    {
        private static ILog _logger = LogManager.GetLogger(typeof(AutoDiscoveryService));

        public DiscoveryResultMessage AutoDiscovery()
        {
            var result = new DiscoveryResultMessage();
            result.Success = true;
            result.Devices = AutoDiscoveryManager.Instance.AutoDiscoveryDevices;

            _logger.DebugFormat("Start display auto discovery result");
            LogDevices(result.Devices);
            _logger.DebugFormat("End display auto discovery result");

            return result;
        }

        /// <summary>
        /// Needs a live web operation, since WebOperationContext.Current supplies the response
        /// whose content type is set; the text is encoded as UTF-8.
        /// </summary>
        private Stream StringToStream(string result)
        {
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/xml";
            return new MemoryStream(Encoding.UTF8.GetBytes(result));
        }

        public Stream GetSilverlightPolicy()
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.Load("crossdomain.xml");
            return StringToStream(xmlDoc.InnerXml);
        }

        /// <summary>
        /// Walks the tree depth-first: each device is logged, then its Child list one tab deeper,
        /// and a null list ends that branch.
        /// </summary>
        private void LogDevices(List<DiscoveredDevice> devices, string tab = "")
        {
            if (devices != null)
            {
                foreach (var device in devices)
                {
                    _logger.DebugFormat("{0}{1} - {2} - {3}", tab, device.FriendlyName, device.AddressIP, device.AddressModbus);
                    LogDevices(device.Child, tab + "\t");
                }
            }
        }
    }
}
