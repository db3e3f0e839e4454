/*
 * Describes one change to a repository's model: its object state, the model, an optional parent
 * link, and a list of information messages, all serialized as a data contract. The two CreateModel
 * overloads fill this same instance with a new DeviceDcs and then return it. The first builds the
 * device from a discovered device, translating its type code through a lookup table. The second
 * copies fields from an existing DeviceDcs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Model.Browsing;

namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// The serializer calls GetKnownTypes by this name to learn which BaseModel subclasses may
    /// appear in Model, so that method must stay static and parameterless.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypes")]
    public class RepositoryModelChange
    {
        #region Mebers

        private ObjectState _state;

        private BaseModel _model;

        private string _parentId;

        private string _parentType;

        private List<string> _informations;
        #endregion

        #region Properties
        [DataMember]
        public ObjectState State
        {
            get { return _state; }
            set { _state = value; }
        }

        [DataMember]
        public BaseModel Model
        {
            get { return _model; }
            set { _model = value; }
        }

        [DataMember]
        public string ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }
        [DataMember]
        public string ParentType
        {
            get { return _parentType; }
            set { _parentType = value; }
        }
        [DataMember]
        public List<string> Informations
        {
            get { return _informations; }
            set { _informations = value; }
        }


        #endregion

        /// <summary>
        /// Computed once when the type initializes, so every serialization reuses the same list.
        /// </summary>
        private static IList<Type> s_knownsTypes = typeof (BaseModel).GetKnownTypes();

        public static IEnumerable<Type> GetKnownTypes()
        {
            return s_knownsTypes;
        }

        /// <summary>
        /// Overwrites Model and Informations on this instance and returns it. A null parent yields
        /// a gateway device; otherwise the device becomes a child of parent.Model, which must be
        /// non-null.
        /// </summary>
        public RepositoryModelChange CreateModel(DiscoveredDevice device,
            RepositoryModelChange parent,IPEndPoint connectorEndpoint)
        {
            String deviceType = device.DeviceType;
            // The lookup is applied once and not chained. "A20v2" becomes "A20", not "A20v3",
            // while "A20" becomes "A20v3". Unmapped codes pass through unchanged.
            if (_typeMapper.ContainsKey(device.DeviceType))
            {
                deviceType = _typeMapper[device.DeviceType];
            }

            if (parent == null)
            {
                Model = new DeviceDcs
                {
                    DeviceType = deviceType,
                    DeviceTypeName = deviceType,
                    Name = string.Format("{0} - {1}", device.FriendlyName, connectorEndpoint.Name),
                    ProtocolType = device.Protocol.ToEnum<DeviceProtocolType>(),
                    IdConnectorGateway = connectorEndpoint.Id,
                    IsGateway = true,
                    NetID= device.NetID,
                    IsAutoDiscovered = true
                };
            }
            else
            {
                // Unlike the gateway branch, a child gets a JBUS address and a connector Id, and
                // does not set IsGateway.
                Model = new DeviceDcs
                {
                    DeviceType = deviceType,
                    DeviceTypeName = deviceType,
                    Name = string.Format("{0} - {1}", device.FriendlyName, connectorEndpoint.Name),
                    ProtocolType = device.Protocol.ToEnum<DeviceProtocolType>(),
                    IdConnector = parent.Model.Id,
                    IdConnectorGateway = connectorEndpoint.Id,
                    JBUSAddress = Convert.ToInt32(device.AddressModbus),
                    NetID=device.NetID,
                    IsAutoDiscovered = true
                };
                ParentId = parent.Model.Id;
                ParentType = "DEVICE";
            }
            Informations = new List<string>();
            return this;
        }

        /// <summary>
        /// Instance field, so each RepositoryModelChange builds its own copy of the table. Several
        /// codes share one target, such as E03 and E04 both mapping to E0304.
        /// </summary>
        private Dictionary<String, String> _typeMapper =
            new Dictionary<string, string>
            {
                {"E03", "E0304"},
                {"E04", "E0304"},
                {"E13", "E1314"},
                {"E14", "E1314"},
                {"E23", "E2324"},
                {"E24", "E2324"},
                {"Ci", "CountisCi"},
                {"A20v2", "A20"},
                {"A20", "A20v3"},
                {"A40v2", "A40"},
                {"A40", "A40v3"},
                {"ATS3 Ixvetia", "ATySpM"}
            };

        /// <summary>
        /// Only a null parent replaces Model. When a parent is passed, Model, ParentId and
        /// ParentType keep their earlier values and only Informations is reset.
        /// </summary>
        public RepositoryModelChange CreateModel(DeviceDcs device,
            RepositoryModelChange parent = null)
        {
            EndPoint endpoint = null;
            if (device.EndPoint != null)
            {
                // A new endpoint object is built from the source's address and port, so the new
                // model does not hold the source device's EndPoint instance.
                endpoint = new IPEndPoint
                {
                    Address =(device.EndPoint as IPEndPoint).Maybe(item=>item.Address),
                    Port =(device.EndPoint as IPEndPoint).Port
                };
            }

            if (parent == null)
            {
                Model = new DeviceDcs
                {
                    DeviceType = device.DeviceType,
                    DeviceTypeName = device.DeviceType,
                    Name = device.Name,
                    ProtocolType = device.ProtocolType,
                    
                    EndPoint = endpoint,
                    IdConnectorGateway = device.IdConnectorGateway
                };
            }
            Informations = new List<string>();
            return this;
        }
    }
}
