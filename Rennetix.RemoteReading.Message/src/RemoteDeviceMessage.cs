/*
 * Defines the device-management messages (add a device, get a new device, attach to devices,
 * remove all attached devices, remove one attached device) as DataContract request and result
 * pairs. Each message's Accept takes a general IMessageVisitor, casts it to the device-management
 * request or result visitor interface, and calls the method for its own type. It passes param
 * through unchanged and returns whatever that visit method returns. Any visitor handed these
 * messages must implement the matching interface, or the cast throws InvalidCastException.
 * Requests pass their ClientDto to the RequestMessage base constructor.
 */
using Rennetix.RemoteReading.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Message
{
	/// <summary>
	/// A visitor handling device-management results implements all five methods; each receives the
	/// result object and the caller's param, and its return value becomes the return value of
	/// Accept.
	/// </summary>
	public interface IDeviceManagementResultVisitor : IMessageResultVisitor, IMessageVisitor
	{  
		object VisitResultAddDevice(ResultAddDevice request, object param);
		object VisitResultGetNewDevice(ResultGetNewDevice request, object param);
		object VisitResultAttachToDevice(ResultAttachToDevice request, object param);
		object VisitResultRemoveAllAttachDevice(ResultRemoveAllAttachDevice request, object param);
		object VisitResultRemoveAttachDevice(ResultRemoveAttachDevice request, object param);
	}

	/// <summary>
	/// The request-side counterpart; Accept on each request type below casts its visitor to this
	/// interface and calls exactly one of these methods.
	/// </summary>
	public interface IDeviceManagementRequestVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		object VisitRequestAddDevice(RequestAddDevice request, object param);
		object VisitRequestGetNewDevice(RequestGetNewDevice request, object param);
		object VisitRequestAttachToDevice(RequestAttachToDevice request, object param);
		object VisitRequestRemoveAllAttachDevice(RequestRemoveAllAttachDevice request, object param);
		object VisitRequestRemoveAttachDevice(RequestRemoveAttachDevice request, object param);
	}

	[DataContract]
	public class ResultAddDevice : ResultMessage
	{
		/// <summary>
		/// The id of the added device, serialized so it arrives on the receiving side.
		/// </summary>
		[DataMember]
		public string DeviceID { get; set; }

		public override object Accept(IMessageVisitor visitor, object param)
		{
			// Throws InvalidCastException unless the visitor implements
			// IDeviceManagementResultVisitor.
			return ((IDeviceManagementResultVisitor)visitor).VisitResultAddDevice(this, param);
		}
	}

	[DataContract]
	public class ResultGetNewDevice : ResultMessage
	{
		/// <summary>
		/// The device handed back to the requester; it may be null.
		/// </summary>
		[DataMember]
		public DeviceDto Device { get; set; }

		public override string ToString()
		{
			// Concatenating a null Device yields an empty string, so a result without a device
			// prints "Device=[]".
			return base.ToString() + "::Device=[" + Device + "]";
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementResultVisitor)visitor).VisitResultGetNewDevice(this, param);
		}
	}

	/// <summary>
	/// Declares no members of its own; the type exists so that Accept can route to
	/// VisitResultAttachToDevice.
	/// </summary>
	[DataContract]
	public class ResultAttachToDevice : ResultMessage
	{
		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementResultVisitor)visitor).VisitResultAttachToDevice(this, param);
		}
	}

	[DataContract]
	public class ResultRemoveAllAttachDevice : ResultMessage
	{
		public override object Accept(IMessageVisitor visitor, object param)
		{
            return ((IDeviceManagementResultVisitor)visitor).VisitResultRemoveAllAttachDevice(this, param);
		}
	}

	[DataContract]
	public class ResultRemoveAttachDevice : ResultMessage
	{
		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementResultVisitor)visitor).VisitResultRemoveAttachDevice(this, param);
		}
	}

	[DataContract]
	public class RequestAddDevice : RequestMessage
	{
		/// <summary>
		/// Leaves Device null; the caller is expected to set it before sending.
		/// </summary>
		public RequestAddDevice(ClientDto client)
			: this(client, null)
		{
	
		}

		/// <summary>
		/// The device is stored as given, with no null check.
		/// </summary>
		public RequestAddDevice(ClientDto client, DeviceDto device)
			: base(client)
		{
			Device = device;
		}

		[DataMember]
		public DeviceDto Device { get; set; }

		public override string ToString()
		{
			// string.Format renders a null Device as an empty string, giving "::Device=[]".
			return string.Format("{0}::Device=[{1}]", base.ToString(), Device);
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementRequestVisitor)visitor).VisitRequestAddDevice(this, param);
		}
	}

	[DataContract]
	public class RequestGetNewDevice : RequestMessage
	{
		/// <summary>
		/// Defaults to an empty type and the Other protocol rather than null, so ToString prints an
		/// empty DeviceType.
		/// </summary>
		public RequestGetNewDevice(ClientDto client)
			: this(client, string.Empty, DeviceProtocolType.Other)
		{
		}

		/// <summary>
		/// Neither argument is validated; a null deviceType is stored as null.
		/// </summary>
		public RequestGetNewDevice(ClientDto client, string deviceType, DeviceProtocolType deviceProtocol)
			: base(client)
		{
			DeviceType = deviceType;
			DeviceProtocol = deviceProtocol;
		}

		[DataMember]
		public string DeviceType { get; set; }
		[DataMember]
		public DeviceProtocolType DeviceProtocol { get; set; }

		public override string ToString()
		{
			// For example, a request built with only a client prints
			// "...::DeviceType=::DeviceProtocol=Other".
			return string.Format("{0}::DeviceType={1}::DeviceProtocol={2}", base.ToString(), DeviceType, DeviceProtocol);
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementRequestVisitor)visitor).VisitRequestGetNewDevice(this, param);
		}
	}

	[DataContract]
	public class RequestAttachToDevice : RequestMessage
	{
		/// <summary>
		/// Runs after the chained constructor has set DevicesID to null, replacing it with an empty
		/// list.
		/// </summary>
		public RequestAttachToDevice(ClientDto client)
			: this(client, null)
		{
			DevicesID = new List<string>();
		}

		/// <summary>
		/// A null list passed here is kept as null.
		/// </summary>
		public RequestAttachToDevice(ClientDto client, List<string> devicesID)
			: base(client)
		{
			DevicesID = devicesID;
		}

		/// <summary>
		/// With DataContractSerializer, constructors do not run during deserialization, so a
		/// received message can still carry a null list even though the single-argument constructor
		/// never leaves it null.
		/// </summary>
		[DataMember]
		public List<string> DevicesID { get; set; }

		/// <summary>
		/// For example, a list of three ids prints "::DeviceID=3".
		/// </summary>
		public override string ToString()
		{
			// Prints only the number of ids, not the ids; MaybeValue is used so a null list does
			// not throw here.
			return string.Format("{0}::DeviceID={1}", base.ToString(), DevicesID.MaybeValue(list => list.Count));
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementRequestVisitor)visitor).VisitRequestAttachToDevice(this, param);
		}
	}

	[DataContract]
	public class RequestRemoveAllAttachDevice : RequestMessage
	{
		/// <summary>
		/// Carries nothing beyond the client held by the base class.
		/// </summary>
		public RequestRemoveAllAttachDevice(ClientDto client)
			: base(client)
		{
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementRequestVisitor)visitor).VisitRequestRemoveAllAttachDevice(this, param);
		}
	}

	[DataContract]
	public class RequestRemoveAttachDevice : RequestMessage
	{
		/// <summary>
		/// Backing field for DeviceID; the DataMember attribute is on the property, so the
		/// serializer reads and writes the value through the property.
		/// </summary>
		private string _deviceID;

		/// <summary>
		/// DeviceID stays null until assigned.
		/// </summary>
		public RequestRemoveAttachDevice(ClientDto client)
			: base(client)
		{
		}

		[DataMember]
		public string DeviceID
		{
			get { return _deviceID; }
			set { _deviceID = value; }
		}

		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((IDeviceManagementRequestVisitor)visitor).VisitRequestRemoveAttachDevice(this, param);
		}
	}
}
