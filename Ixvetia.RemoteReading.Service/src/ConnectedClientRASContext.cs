/*
 * Tracks, for the whole process, which remote RAS each client session has already authenticated
 * with, so ProxyManager.CallMethod can skip the connect step on later calls. Entries are keyed by
 * the triple of IP, session id and client id. SetConnectedRAS adds or marks an entry, IsConnected
 * reads it and RemoveEntry deletes it. Every access locks the shared dictionary, so the methods
 * can be called from any thread.
 */
using System;
using log4net;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.RemoteReading.Service
{
    /// <summary>
    /// Static class to store the IPs of the RAS connected to this ccient app.
    /// </summary>
    public static class ConnectedClientRASContext
    {
        #region Variables
        /// <summary>
        /// Values are only ever set to true here, so a missing key is what reports "not connected".
        /// </summary>
        private static IDictionary<ClientRASContextItem, bool> _mappingTable = new Dictionary<ClientRASContextItem, bool>();
        #endregion

        public static bool IsConnected(string IP, string sessionId, string clientId)
        {
            ClientRASContextItem w_item = new ClientRASContextItem()
            {
                ClientId = clientId,
                IP = IP,
                SessionId = sessionId
            };

            lock (_mappingTable)
            {
                // The lookup relies on ClientRASContextItem's value equality, so a freshly built
                // item matches a stored one that has the same three strings.
                if (_mappingTable.ContainsKey(w_item))
                    return _mappingTable[w_item];
                else
                    return false;
            }
        }

        public static void SetConnectedRAS(string IP, string sessionId, string clientId)
        {
            ClientRASContextItem w_item = new ClientRASContextItem()
            {
                ClientId = clientId,
                IP = IP,
                SessionId = sessionId
            };

            lock (_mappingTable)
            {
                if (!_mappingTable.ContainsKey(w_item))
                    _mappingTable.Add(w_item, true);
                else
                    _mappingTable[w_item] = true;
            }
        }

        public static void RemoveEntry(string IP, string sessionId, string clientId)
        {
            ClientRASContextItem w_item = new ClientRASContextItem()
            {
                ClientId = clientId,
                IP = IP,
                SessionId = sessionId
            };

            lock (_mappingTable)
            {
                if (_mappingTable.ContainsKey(w_item))
                    _mappingTable.Remove(w_item);
            }
        }

        public static IList<string> GetConnectedIPs(string sessionId, string clientId)
        {
            lock (_mappingTable)
            {
                // ToList runs inside the lock, so callers receive a separate list that they can
                // enumerate after the lock is released.
                return _mappingTable.Keys.Where(c => c.ClientId == clientId && c.SessionId == sessionId).Select(c => c.IP).ToList();
            }
        }
    }

    /// <summary>
    /// Key type for the connection table. Two items are equal when IP, SessionId and ClientId all
    /// match by ordinal string comparison.
    /// </summary>
    public class ClientRASContextItem : IEquatable<ClientRASContextItem>
    {
        public string IP { get; set; }
        public string SessionId { get; set; }
        public string ClientId { get; set; }

        public bool Equals(ClientRASContextItem other)
        {
            return !ReferenceEquals(other, null)
                && this.IP == other.IP
                && this.SessionId == other.SessionId
                && this.ClientId == other.ClientId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ClientRASContextItem);
        }

        public override int GetHashCode()
        {
            // XOR of the three string hashes gives items that Equals treats as equal the same hash
            // code.
            return IP.GetHashCode() ^ SessionId.GetHashCode() ^ ClientId.GetHashCode();
        }
    }
}
