/*
 * Receives SNMP traps, informs and notifications through a Dart.Snmp Manager and passes each one
 * to the registered SNMPTrapDeviceValue objects whose OID list matches it. The constructor starts
 * the manager right away, so messages can arrive before anything is registered. Register and
 * UnRegister change a shared map from device value to OID list under one lock. MessageReceived
 * keeps only messages from IPs that DriverSNMPMgr knows, builds the trap OID and hands off to
 * NotifyDeviceValue, which selects matching entries under the same lock and calls UpdateTrapValue
 * on them.
 */
using Dart.Snmp;
using log4net;
using Rennetix.ProtocolSNMP.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.ProtocolSNMP {

    public class SNMPTrapManager {
        /// <summary>
        /// GenericTrap value for an enterprise-specific SNMPv1 trap; only such traps get an OID
        /// built from Enterprise and SpecificTrap.
        /// </summary>
        public static int SPECIFIC_TRAP_ID = 6;
        /// <summary>
        /// An OID list containing this entry matches every dispatched message, including generic
        /// traps whose OID is empty.
        /// </summary>
        public static string ALL_TRAPS_ID = "*";
        /// <summary>
        /// For a new key, Register stores the caller's list object itself, so later merges and
        /// removals change that same list.
        /// </summary>
        private Dictionary<SNMPTrapDeviceValue, List<string>> _deviceValueToNotify;
        // http://tools.ietf.org/html/rfc2576#page-7
        // http://manpages.ubuntu.com/manpages/wily/man7/snmp-mibs-downloader.7.html
        private ILog _log = LogManager.GetLogger(typeof(SNMPTrapManager));
        // Synchronization objects
        private object _thisLock = new object();

        public SNMPTrapManager(Dart.Snmp.Manager manager) {
            _deviceValueToNotify = new Dictionary<SNMPTrapDeviceValue, List<string>>();
            manager.Error += OnError;
            // From here on, received messages go to MessageReceived with a null state object.
            manager.Start(MessageReceived, null);
        }

        /// <summary>
        /// For a known key, adds only the OIDs not yet present. For example, registered [A] plus a
        /// call with [B, A] gives [A, B]. For a new key, the given list is stored as is.
        /// </summary>
        public void Register(SNMPTrapDeviceValue deviceValue, List<string> oidList) {
            lock (_thisLock) {
                if (_deviceValueToNotify.ContainsKey(deviceValue)) {
                    var item = _deviceValueToNotify.First(d => d.Key == deviceValue);
                    foreach (string oid in oidList) {
                        if (!item.Value.Contains(oid)) {
                            item.Value.Add(oid);
                        }
                    }
                } else {
                    _deviceValueToNotify.Add(deviceValue, oidList);
                }
            }
        }

        public void UnRegister(SNMPTrapDeviceValue deviceValue, List<string> oidList) {
            lock (_thisLock) {
                if (_deviceValueToNotify.ContainsKey(deviceValue)) {
                    // A null or empty list drops the whole registration. Otherwise only the listed
                    // OIDs are removed, and the key goes once its list is empty: [A, B] minus [A]
                    // leaves [B], then minus [B] removes the key.
                    if (oidList == null || oidList.Count() == 0) {
                        _deviceValueToNotify.Remove(deviceValue);
                    } else {
                        // Iterates a copy because the caller may pass the very list stored in the
                        // map, and removing from a list while enumerating it throws.
                        List<string> toRemove = oidList.ToList();
                        foreach (var oid in toRemove) {
                            _deviceValueToNotify[deviceValue].Remove(oid);
                        }
                        if (_deviceValueToNotify[deviceValue].Count() == 0) {
                            _deviceValueToNotify.Remove(deviceValue);
                        }
                    }
                } else {
                }
            }
        }

        /// <summary>
        /// Runs as the manager's receive callback. Informs are only logged, never dispatched, and
        /// messages from unknown IPs are ignored.
        /// </summary>
        public void MessageReceived(Dart.Snmp.Manager manager, MessageBase receivedMessage, Object state) {
            // Got trap or inform from a device
            string trapOid = null;
            if ( DriverSNMPMgr.Instance.IsThisIPBelongsToADriver( receivedMessage.Origin.Address.ToString() )) {
                if (receivedMessage is InformMessage) {
                    InformMessage inf = receivedMessage as InformMessage;
                    _log.InfoFormat("InformMessage received for: {0}", inf.Origin.Address.ToString());

                } else if (receivedMessage is TrapMessage) {
                    TrapMessage trapMsg = receivedMessage as TrapMessage;
                    _log.InfoFormat("TrapMessage received for: {0}", trapMsg.AgentAddress);

                    if (trapMsg.GenericTrap == SNMPTrapManager.SPECIFIC_TRAP_ID) {
                        // handle specific trap  http://tools.ietf.org/html/rfc2576#page-7
                        trapOid = trapMsg.Enterprise + "." + trapMsg.SpecificTrap;
                        _log.InfoFormat("Specific TrapMessage:{1} received for: {0}", trapMsg.Origin.Address.ToString(), trapOid);
                    } else {
                        _log.InfoFormat("Generic Message:{1} received for: {0}", trapMsg.Origin.Address.ToString(), trapMsg.GenericTrap);
                        // With an empty OID, a generic trap reaches only registrations holding
                        // ALL_TRAPS_ID.
                        trapOid = string.Empty;
                    }
                    NotifyDeviceValue(receivedMessage, trapOid);

                } else if (receivedMessage is NotificationMessage) {
                    NotificationMessage notificationMsg = receivedMessage as NotificationMessage;
                    _log.InfoFormat("NotificationMessage received for {0}", notificationMsg.Origin.Address.ToString());
                    // A notification already carries its trap OID, so it is used directly.
                    trapOid = notificationMsg.Oid;
                    NotifyDeviceValue(receivedMessage, trapOid);
                
                } else {
                    _log.WarnFormat("Unknown Trap message type received ");
                }
            } else {
                // its a trap from a different device
            }
        }

        private void NotifyDeviceValue(MessageBase receivedMessage, string trapOid) {
            List<KeyValuePair<SNMPTrapDeviceValue, List<string>>> lst;
            lock (_thisLock) {
                // ToList copies the matches while the lock is held, so UpdateTrapValue runs
                // without the lock and the map may change meanwhile.
                lst = _deviceValueToNotify
                    .Where(d => d.Value.Contains(trapOid) || d.Value.Contains(SNMPTrapManager.ALL_TRAPS_ID))
                    .ToList();
            }
            if (lst == null || lst.Count == 0) {
                _log.InfoFormat("Trap received from device{0}, but this Trap OID is not register in DCS => no treatment is associated.", receivedMessage.Origin);
            } else {
                foreach (var dev in lst) {
                    _log.InfoFormat("Trap received from device{0}. Update of related ServiceValue", receivedMessage.Origin);
                    dev.Key.UpdateTrapValue(receivedMessage);
                }
            }
        }

        /// <summary>
        /// Only logs the error; the manager keeps running.
        /// </summary>
        private void OnError(Object o, ErrorEventArgs eventArg) {
            // A none fatal error was generated trying to start the manager
            _log.WarnFormat("OnError Trap info received : {0}.", eventArg.GetException());
        }
    }
}
