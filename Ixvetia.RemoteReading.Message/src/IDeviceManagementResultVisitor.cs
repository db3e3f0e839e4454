namespace Ixvetia.RemoteReading.Message
{
	/// <summary>
	/// Handler contract for device-management results, one method per concrete result type, each
	/// taking the result and a caller-supplied parameter and returning an untyped object. A result
	/// class reaching one of these methods would cast the visitor to this interface, so a visitor
	/// not implementing it would make that cast throw InvalidCastException. Results of requests
	/// that go through VisitGenericRequest in the matching request visitor arrive at
	/// VisitGenericResult as a plain ResultMessage, so that method must not assume a more specific
	/// type. Adding a new device result type means adding a method here, and every implementing
	/// class must then provide it before the project compiles. VisitResultGetGetDeviceCfgSections
	/// takes ResultGetDeviceCfgDescription despite its name, so match it by parameter type. The
	/// parameter is named request throughout but holds a result. Because this interface also
	/// extends IMessageVisitor, an implementation can be passed directly to any Accept method.
	/// </summary>
	public interface IDeviceManagementResultVisitor : IMessageResultVisitor, IMessageVisitor
	{
		/// <summary>
		/// Visits the result add device response.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultAddDevice(ResultAddDevice request, object param);

		/// <summary>
		/// Visits the result get new devices from remote usb.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultGetNewDevice(ResultGetNewDevice request, object param);

		/// <summary>
		/// Visits the result add device response.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultAttachToDevice(ResultAttachToDevice request, object param);

		/// <summary>
		/// Visits the result remove all devices response.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultRemoveAllAttachDevice(ResultRemoveAllAttachDevice request, object param);

		/// <summary>
		/// Visits the result remove attached device response.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultRemoveAttachDevice(ResultRemoveAttachDevice request, object param);

		/// <summary>
		/// Visits the result browse Slave response.
		/// </summary>
		/// <param name="resultBrowseDevice"> The Result Browse Device response.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultBrowseDevice(ResultBrowseDevice resultBrowseDevice, object param);

		/// <summary>
		/// Visits the result get generic device information.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultGetGenericDeviceInfo(ResultGetGenericDeviceInfo request, object param);

		/// <summary>
		/// Visits the result browse services where current access level is instack.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultGetServicesDefinitions(ResultGetServiceDefinitions request, object param);

		/// <summary>
		/// Visits the result get device type names.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultGetDeviceTypeNames(ResultGetDeviceTypeNames request, object param);

		/// <summary>
		/// Visits the result check communication.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultCheckCommunication(ResultCheckCommunication request, object param);

		/// <summary>
		/// Visits the result get get device configuration sections.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultGetGetDeviceCfgSections(ResultGetDeviceCfgDescription request, object param);

		/// <summary>
		/// Visits the result get DCS COM ports.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultGetDCSComPorts(ResultGetDCSComPorts request, object param);

		/// <summary>
		/// Visits the result get com port list extended.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultGetComPortListExtended(ResultGetComPortListExtended request, object param);
		/// <summary>
		/// Visits the result device configuration.
		/// </summary>
		/// <param name="resultDeviceCfg">Result of the device configuration.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitResultDeviceConfig(ResultDeviceCfg resultDeviceCfg, object param);

		/// <summary>
		/// Visits the result devices information.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The param.</param>
		/// <returns></returns>
		object VisitResultGetDevicesInfo(ResultGetDevicesInfo request, object param);

		/// <summary>
		/// Visits the result for all generic request using VisitGenericRequest
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="param">The parameter.</param>
		/// <returns></returns>
		object VisitGenericResult(ResultMessage request, object param);
	}
}
