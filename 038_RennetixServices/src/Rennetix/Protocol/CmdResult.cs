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
		/// Zero is the only success code and every failure code is negative; Success is true only
		/// when ErrorCode is 0.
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

		CValue m_oResult = null;
		int m_iErrorCode = 0;
		string m_sErrorInfo = string.Empty;

		string m_sDeviceName = string.Empty;
		string m_sServiceName = string.Empty;

		public CmdResult(string s_dev_name, string s_service_name) {
			m_sDeviceName = s_dev_name;
			m_sServiceName = s_service_name;
		}

		public CmdResult(string s_dev_name, string s_service_name,int i_errorcode, string s_error_info) : this(s_dev_name, s_service_name,i_errorcode, s_error_info, null) {
		}
		
		/// <summary>
		/// When no message is given, ErrorInfo defaults to "Unknown".
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name, int i_error_code):this(s_dev_name, s_service_name, i_error_code, "Unknown") {

		}

		/// <summary>
		/// The names are set by the two-argument constructor first; then the code, info and value
		/// are set.
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name, int i_errorcode, string s_error_info, CValue value) : this(s_dev_name, s_service_name) {
			m_iErrorCode = i_errorcode;
			m_sErrorInfo = s_error_info;
			m_oResult = value;
		}
		
		/// <summary>
		/// Only the exception message is kept, under ERROR_EXCEPTION, so e must not be null.
		/// </summary>
		public CmdResult(string s_dev_name, string s_service_name, Exception e):	this(s_dev_name, s_service_name, CmdResult.ERROR_EXCEPTION, e.Message) {

		}
		#region ICmdResult Membres
		[DataMember]
		public string ServiceName {
			get { return m_sServiceName; }
			protected set { m_sServiceName = value; }
		}

		[DataMember]
		public string DeviceName {
			get { return m_sDeviceName; }
			protected set { m_sDeviceName = value; }
		}

		/// <summary>
		/// Unlike the other members, Value has a public setter, so a payload can be attached after
		/// construction.
		/// </summary>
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
			string strCmdResult = String.Format("Device={0}::Service={1}::Succes={2}::Value={3}::ErrorCode={4}::ErrorInfo={5}", DeviceName, ServiceName, Success, Value, ErrorCode, ErrorInfo);
			return strCmdResult;
		}

		/// <summary>
		/// Success carries no DataMember and is not written to JSON; readers derive it from
		/// ErrorCode.
		/// </summary>
		public virtual bool Success {
			get { return m_iErrorCode == 0; }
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
		/// The message always starts with "Forbidden operation ", so an s_info of "write" gives
		/// "Forbidden operation write".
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
		/// Success results carry an empty ErrorInfo, not "Unknown".
		/// </summary>
		public CmdResultOK(string s_dev_name, string s_service_name):base(s_dev_name, s_service_name, CmdResult.OK, ""){

		}
		public CmdResultOK(string s_dev_name, string s_service_name, CValue value):base(s_dev_name, s_service_name, CmdResult.OK, "", value){

		}
	}

} // end namespace
