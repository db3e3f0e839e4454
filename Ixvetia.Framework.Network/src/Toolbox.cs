using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Ixvetia.Framework.Network
{
    /// <summary>
    /// Network Static Class.
    /// This class contains some tools regarding network.
    /// </summary>
    public static class Toolbox
    {
        /// <summary>
        /// Method used to compare a Host/IP address and the local host.
        /// Returns true if those 2 things are identical.
        /// </summary>
        /// <remarks>This methode is not efficient with a wrong IP or Host name.</remarks>
        /// <param name="host">Host or IP Address to compare with.</param>
        /// <returns>true if localhost and address host are the same.</returns>
        public static bool IsLocalIpAddress(string host)
        {
            // Any resolution failure (unknown host, empty or null input, network error) is
            // swallowed and reported as false, so false can mean either "not local" or "could not
            // resolve".
            try
            {
                // We get addresses info from host and local Host
                IPAddress[] hostAddresses = Dns.GetHostAddresses(host);
                IPAddress[] localHostAddresses = Dns.GetHostAddresses(Dns.GetHostName());

                // The loopback test runs before the local list is consulted, so names resolving to
                // a loopback address count as local even if the machine's own name does not list
                // them.
                foreach (IPAddress hostAddress in hostAddresses)
                    {
                        // is local address?
                        if (IPAddress.IsLoopback(hostAddress)) return true;

                        // Simple test as we distant pc can have several address.
                        foreach (IPAddress LocalHostAddress in localHostAddresses)
                        {
                            // IPAddress.Equals compares address family and value, so an IPv4
                            // address never matches its IPv6-mapped form.
                            if (hostAddress.Equals(LocalHostAddress)) return true;
                        }
                    }
            }
            catch {}
            return false;
        }

        /// <summary>
        /// Extract client IP Address of a WCF remote service.
        /// This method have to be called on service side.
        /// </summary>
        /// <returns>The client IP Address that called the service.</returns>
        /// <exception cref="NullReferenceException">Unable to get the remote endpoint property that contains the client IP Addres.</exception>
        public static string GetClientIpAddress()
        {
            // Current is null outside a service operation, so calling this from client code throws
            // here.
            OperationContext context = OperationContext.Current;
            MessageProperties prop = context.IncomingMessageProperties;
            // The "as" cast yields null when the property is of another type, and the dereference
            // below then throws NullReferenceException.
            RemoteEndpointMessageProperty endpoint = prop[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;

            return endpoint.Address;

        }

        /// <summary>
        /// Compare 2 IP Addresses or 2 Hosts.
        /// </summary>
        /// <param name="ip1">IP or Host</param>
        /// <param name="ip2">IP or Host</param>
        /// <returns>true if the IPs or the Hosts are the same</returns>
        public static bool AreIPOrHostsIdentical(string ip1, string ip2)
        {
            // A failure resolving either argument gives false, even when both strings are equal.
            try
            {
                // We get addresses info from both hosts
                IPAddress[] ipAddresses1 = Dns.GetHostAddresses(ip1);
                IPAddress[] ipAddresses2 = Dns.GetHostAddresses(ip2);

                foreach (IPAddress ipAddress1 in ipAddresses1)
                {
                    foreach (IPAddress ipAddress2 in ipAddresses2)
                    {
                        // One shared address is enough: a host with addresses A and B matches one
                        // with B and C.
                        if (ipAddress1.Equals(ipAddress2)) return true;
                    }
                }
            }
            catch { }
            return false;
        }
    }
}
