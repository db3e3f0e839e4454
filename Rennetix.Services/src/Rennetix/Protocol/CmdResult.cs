/*
 * Defines the result object a device command returns: device and service names, an integer error
 * code, an error message and an optional CValue payload, all serialized as data members. The base
 * codes run from OK (0) down to ERROR_IMPLEMENT (-8). The many alias constants and nested static
 * classes map other naming schemes onto those same codes. Success depends only on the code being
 * OK. Every constructor ends in the two-name one, and CmdResultForbidden and CmdResultOK preset
 * the code and message.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Rennetix.Services;

namespace Rennetix.Protocol
{
	/// <summary>
	/// cmd execution result
	/// </summary>
	[DataContract]
	public class CmdResult:ICmdResult
	{
		/// <summary>
		/// The only success code; every error constant here is negative.
		/// </summary>
		public const int OK = 0;
		public const int ERROR_CONFIG = -1;
		public const int ERROR_EXCEPTION = -2;
		public const int ERROR_FORBIDDEN = -3;
		public const int ERROR_COMMUNICATION = -4;
		public const int ERROR_ACCESS = -5;
		public const int ERROR_RESERVED = -6;
		public const int ERROR_UNKNOWN = -7;
		public const int ERROR_IMPLEMENT = -8;

		// The device plug-ins name these codes by other names; each is one of the codes above.
		public const int RESULT_OK = OK;
		public const int RES_OK = OK;
		/// <summary>
		/// Several parameter and protocol causes all collapse to ERROR_CONFIG (-1), so ErrorCode
		/// alone cannot tell them apart and only ErrorInfo can.
		/// </summary>
		public const int ERROR_INVALID_PARAMETER = ERROR_CONFIG;
		public const int RES_KO_PARAM_OUT_RANGE = ERROR_CONFIG;
		public const int RES_KO_INVALID_PROTOCOL = ERROR_CONFIG;
		public const int RESULT_ERR_EXCEPTION = ERROR_EXCEPTION;
		public const int RESULT_ERR_ACCESS = ERROR_ACCESS;
		public const int ERROR_DEVICE_FAILED = ERROR_COMMUNICATION;
		public const int MODBUS_READ_ERROR = ERROR_COMMUNICATION;
		public const int MODBUS_WRITE_ERROR = ERROR_COMMUNICATION;
		public const int WRITE_FAIL = ERROR_COMMUNICATION;
		public const int S_FAIL_PROTOCOL = ERROR_COMMUNICATION;
		public const int RES_KO_COMMUNICATION_PROBLEM = ERROR_COMMUNICATION;
		public const int RES_ERROR_SND_RCV_CMD = ERROR_COMMUNICATION;
		public const int RES_ERROR_RECEIVED_UNEXPECTED_PDU = ERROR_COMMUNICATION;
		/// <summary>
		/// A device that is not ready is reported with ERROR_RESERVED (-6).
		/// </summary>
		public const int DEVICE_NOT_READY = ERROR_RESERVED;

		/// <summary>
		/// Each nested class groups aliases under one naming scheme, and each constant equals a
		/// base code; for example, Status.PROTOCOL_ERROR is -4.
		/// </summary>
		public static class Status {
			public const int PROTOCOL_ERROR = ERROR_COMMUNICATION;
		}

		public static class ECmdResult {
			public const int CMD_PROTOCOL_ERROR = ERROR_COMMUNICATION;
			public const int CMD_PROTOCOL_READING_ERROR = ERROR_COMMUNICATION;
		}

		public static class ECmdError {
			public const int EXCEPTION = ERROR_EXCEPTION;
			public const int INVALID_PARAMETER = ERROR_CONFIG;
			public const int UNABLE_READ_DEVICE = ERROR_COMMUNICATION;
		}

		public static class ECommandResult {
			/// <summary>
			/// Incompatible and unavailable commands are both reported as ERROR_FORBIDDEN (-3).
			/// </summary>
			public const int CR_COMMAND_INCOMPATIBLE = ERROR_FORBIDDEN;
			public const int CR_COMMAND_UNAVAILABLE = ERROR_FORBIDDEN;
			public const int CR_EXEC_FAILED = ERROR_COMMUNICATION;
		}

		public static class ErrorCodes {
			public const int ERROR_COMM_GENERAL = ERROR_COMMUNICATION;
			public const int ERROR_COMM_VALUE_OUT_OF_RANGE = ERROR_CONFIG;
		}

		public static class ResultCode {
			public const int ErrorAccess = ERROR_ACCESS;
			public const int InvalidParameter = ERROR_CONFIG;
		}

		/// <summary>
		/// Null by default; only the five-argument constructor and the Value setter set it.
		/// </summary>
		CValue m_oResult = null;
		/// <summary>
		/// Starts at 0, which is OK, so the two-argument constructor alone gives a successful
		/// result with no payload.
		/// </summary>
		int m_iErrorCode = 0;
		string m_sErrorInfo = string.Empty;

		string m_sDeviceName = string.Empty;
		string m_sServiceName = string.Empty;

		/// <summary>
		/// Sets only the names; the code stays OK and ErrorInfo stays empty.
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name) {
			m_sDeviceName = s_dev_name;
			m_sServiceName = s_service_name;
		}

		/// <summary>
		/// Passes on to the five-argument form with a null payload.
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name,int i_errorcode, string s_error_info) : this(s_dev_name, s_service_name,i_errorcode, s_error_info, null) {
		}
		
		/// <summary>
		/// Fills ErrorInfo with "Unknown", even when i_error_code is OK.
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name, int i_error_code):this(s_dev_name, s_service_name, i_error_code, "Unknown") {

		}

		/// <summary>
		/// The other code-setting constructors reach this one. It runs the two-argument constructor
		/// first, then sets code, message and payload, so the given code replaces the default 0.
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name, int i_errorcode, string s_error_info, CValue value) : this(s_dev_name, s_service_name) {
			m_iErrorCode = i_errorcode;
			m_sErrorInfo = s_error_info;
			m_oResult = value;
		}
		
		/// <summary>
		/// Uses ERROR_EXCEPTION and the exception's Message. A null e throws NullReferenceException
		/// before any chained constructor runs.
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name, Exception e):	this(s_dev_name, s_service_name, CmdResult.ERROR_EXCEPTION, e.Message) {

		}
		#region ICmdResult Membres
		[DataMember]
		public string ServiceName {
			get { return m_sServiceName; }
			// The setters here are protected, so outside code can change only Value after
			// construction.
			protected set { m_sServiceName = value; }
		}

		[DataMember]
		public string DeviceName {
			get { return m_sDeviceName; }
			protected set { m_sDeviceName = value; }
		}

		[DataMember]
		public CValue Value {
			get { return m_oResult; }
			set { m_oResult = value; }
		}

		[DataMember]
		public string ErrorInfo {
			get { return m_sErrorInfo; }
			protected set { m_sErrorInfo = value; }
		}

	    public override string ToString()
		{
			// Example: device "D", service "S", code -4, info "timeout" and no payload give
			// "Device=D::Service=S::Succes=False::Value=::ErrorCode=-4::ErrorInfo=timeout"; a null
			// Value prints as empty.
			return String.Format("Device={0}::Service={1}::Succes={2}::Value={3}::ErrorCode={4}::ErrorInfo={5}", DeviceName, ServiceName, Success, Value, ErrorCode, ErrorInfo);
		}

		/// <summary>
		/// Virtual, so subclasses can redefine success. It is not a data member, so it is not
		/// written; after deserialization it is computed from the restored ErrorCode.
		/// </summary>
		public virtual bool Success {
			get { return m_iErrorCode == OK; }
		}
		
		[DataMember]
		public int ErrorCode {
			get { return m_iErrorCode; }
			protected set { m_iErrorCode = value; }
		}
		#endregion
	}

	/// <summary>
	/// this is to be used when not able to make it OK
	/// </summary>
	[DataContract]
	public class CmdResultForbidden:CmdResult {
		/// <summary>
		/// The message is "Forbidden operation " followed by s_info; a null s_info leaves just the
		/// prefix with its trailing space.
		/// </summary>
		public CmdResultForbidden(string s_dev_name, string s_service_name, string s_info):base(s_dev_name, s_service_name, CmdResult.ERROR_FORBIDDEN, "Forbidden operation "+s_info) {

		}
	}

	/// <summary>
	/// this is to be used when the operation succeeded
	/// </summary>
	[DataContract]
	public class CmdResultOK:CmdResult {
		/// <summary>
		/// Sets code OK with an empty ErrorInfo and a null payload; the second overload also sets a
		/// payload.
		/// </summary>
		public CmdResultOK(string s_dev_name, string s_service_name):base(s_dev_name, s_service_name, CmdResult.OK, ""){

		}
		public CmdResultOK(string s_dev_name, string s_service_name, CValue value):base(s_dev_name, s_service_name, CmdResult.OK, "", value){

		}
	}

} // end namespace
