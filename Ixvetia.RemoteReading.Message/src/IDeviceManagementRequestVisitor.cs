namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// IMessageRequestVisitor for device management
	/// </summary>
	public interface IDeviceManagementRequestVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the add device request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestAddDevice(RequestAddDevice request, object param);

		/// <summary>
		/// Visits the get new devices from remote usb.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestGetNewDevice(RequestGetNewDevice request, object param);

		/// <summary>
		/// Visits the add attach device request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestAttachToDevice(RequestAttachToDevice request, object param);

		/// <summary>
		/// Remove all attach device request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestRemoveAllAttachDevice(RequestRemoveAllAttachDevice request, object param);

		/// <summary>
		/// Remove an attached device request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestRemoveAttachDevice(RequestRemoveAttachDevice request, object param);

		/// <summary>
		/// Visits the browse Slave request.
		/// </summary>
		/// <param name="requestBrowseDevice">The request browse device.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestBrowseDevice(RequestBrowseDevice requestBrowseDevice, object param);

		/// <summary>
		/// Visits the get generic device information.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestGetGenericDeviceInfo(RequestGetGenericDeviceInfo request, object param);

		/// <summary>
		/// Visits the browse services where current access level is instack.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestGetServiceDefinitions(RequestGetServiceDefinitions request, object param);

		/// <summary>
		/// Visits the check communication.
		/// Check if it's possible to communicate with a device and return the generic device information.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestCheckCommunication(RequestCheckCommunication request, object param);

		/// <summary>
		/// Visits the get device configuration description.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestGetDeviceCfgDescription(RequestGetDeviceCfgDescription request, object param);
		/// <summary>
		/// Visits the get DCS COM ports request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestGetDCSComPorts(RequestGetDCSComPorts request, object param);
		/// <summary>
		/// Visits the get com port list extended request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestGetComPortListExtended(RequestGetComPortListExtended request, object param);
		/// <summary>
		/// Visits the device config request.
		/// </summary>
		/// <param name="requestDeviceConfig">The request device configuration.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestDeviceConfig(RequestDeviceCfg requestDeviceConfig, object param);

		/// <summary>
		/// Visits the get devices info.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitRequestGetDevicesInfo(RequestGetDevicesInfo request, object param);

		/// <summary>
		/// Visits the update device request.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitRequestUpdateDevice(RequestUpdateDevice request, object param);

		/// <summary>
		/// Visits the generic request. Basic requests must use this method.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitGenericRequest(RequestMessage request, object param);
	}
}
