/*
 * Wraps a device identifier string as a serializable CValue. The string given to the constructor
 * or the DeviceId setter comes back unchanged from Value and ToFormattedString, which ignores its
 * format and provider. A parameterless instance has a null identifier, and the default unit is
 * empty.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	using Rennetix.Services;
	using Rennetix.Services.Ident;

	/// <summary>
	/// DeviceId Protocol V2
	/// </summary>
	[DataContract]
	public class CDeviceId : CValue, IDeviceId
	{
	    private string m_DeviceId;
	    
		#region Constructors

		public CDeviceId()
		{
		}

		public CDeviceId(string deviceId)
		{
			this.m_DeviceId = deviceId;
		}

	    #endregion


		
		/// <summary>
		/// Value of the DeviceId
		/// </summary>
		[DataMember]
		public string DeviceId
		{
            get { return this.m_DeviceId; }	
			set { this.m_DeviceId = value; }
		}
		

		public override string Value
		{
			get { return this.DeviceId; }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}

		public override string DefaultUnit
		{
			get { return ""; }
		}

	}
}
