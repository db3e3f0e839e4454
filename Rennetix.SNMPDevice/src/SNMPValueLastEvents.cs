/*
 * Tracks SNMP trap events for a device as a list of CBaseEvent records keyed by trap OID, each
 * with an occurrence count and a last update time. UpdateTrapValue adds a record for a new OID or
 * counts another occurrence of a known one. ReadServiceForced returns either a subset chosen by
 * OID or the whole list. One lock guards the list on both paths, and UpdateServiceValue does
 * nothing, so traps are the only source of changes.
 */
using Rennetix.Device;
using Rennetix.DriverEther;
using Rennetix.Protocol;
using Rennetix.ProtocolSNMP;
using Rennetix.ProtocolSNMP.Device;
using Rennetix.ProtocolSNMP.Service;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using Dart.Snmp;
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.DCSDataAccessLayer.Model;
using log4net;

namespace Rennetix.SNMPDevice
{
    public class SNMPValueLastEvents : SNMPTrapDeviceValue
    {
        private readonly object _thisLock = new object();

        public SNMPValueLastEvents() : base()
        {
            m_protoValue = new SNMPValue();
            m_serviceValue = new CEvents();
        }

        public override void Init()
        {
            base.Init();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            CmdResult result;
            // A single OID string is wrapped in a one-item list, so both parameter forms share the
            // lookup below.
            if ((param is string) || (param is List<string>))
            {
                List<string> oids;
                // The reply carries the live value's service name and last update time, but has
                // its own Events list holding only the requested records.
                CEvents newCEventsService = new CEvents()
                {
                    ServiceName = this.m_serviceValue.ServiceName,
                    LastUpdateDate = this.m_serviceValue.LastUpdateDate
                };
                if (param is string)
                {
                    oids = new List<string> { param as string };
                }
                else
                {
                    oids = param as List<string>;
                }
                lock (_thisLock)
                {
                    foreach (string oid in oids)
                    {
                        // OIDs with no recorded event are skipped without notice, and an OID
                        // listed twice adds its event twice.
                        CBaseEvent serviceEvent = (this.m_serviceValue as CEvents).Events.FirstOrDefault(e => string.Compare(e.Id,oid) == 0);
                        if (serviceEvent != null)
                        {
                            newCEventsService.Events.Add(serviceEvent);
                        }
                    }
                }
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, newCEventsService);
            }
            else
            {
                // Any other parameter, including null, returns the live service value itself
                // rather than a filtered copy.
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.m_serviceValue);
            }

            return result;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            
        }
        public override void UpdateTrapValue(MessageBase message)
        {
            string oid;
            string uniqueTrapIdentifier;
            DetermineTrapOid(message, out oid, out uniqueTrapIdentifier);

            CBaseEvent receivedEvent = null;
            // A trap with no OID is ignored and leaves LastUpdateDate untouched.
            if (String.IsNullOrEmpty(oid))
            {
                return;
            }

            lock (_thisLock)
            {
                receivedEvent = (this.m_serviceValue as CEvents).Events.FirstOrDefault(e => string.Compare(e.Id, oid) == 0);
                // The service timestamp is refreshed for every trap that has an OID, even when the
                // event count below does not change.
                m_serviceValue.LastUpdateDate = DateTime.Now;

                if (receivedEvent != null)
                {
                    // A trap whose unique identifier equals the stored one is treated as a repeat
                    // and not counted; the stored identifier is not replaced here, so each later
                    // trap is compared with the identifier recorded when the event was created.
                    if (string.Compare(receivedEvent.UniqueEventIdentifier, uniqueTrapIdentifier) != 0)
                    {
                        receivedEvent.LastUpdateDate = m_serviceValue.LastUpdateDate;
                        (receivedEvent.NumberOfOccurency)++;
                    }
                }
                //Add the event to the service value if not exist
                else
                {
                    CBaseEvent baseEvent = new CBaseEvent
                    {
                        Id = oid,
                        Duration = new TimeSpan(0), // we don't care about duration
                        LastUpdateDate = m_serviceValue.LastUpdateDate,
                        NumberOfOccurency = 1,
                        UniqueEventIdentifier = uniqueTrapIdentifier
                    };

                    (m_serviceValue as CEvents).Events.Add(baseEvent);
                }
            }
        }
    }
}
