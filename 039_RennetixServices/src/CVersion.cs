using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	using Rennetix.Services;
	using Rennetix.Services.Ident;
	
	/// <summary>
	/// Version Protocol V2
	/// </summary>
	[DataContract]
	public class CVersion : CValue , IVersion
	{
		#region Constructors

		public CVersion()
		{
		}

		public CVersion(string version)
		{
			this.m_version = version;
		}
		#endregion

		public override string DefaultUnit
		{
			get { return ""; }
		}

		public override string Value
		{
			// Returns the stored text, which can be null.
			get { return this.Version; }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}



		protected string m_version;

		/// <summary>
		/// Value of the Version
		/// (/!\ Representation of bytes has not been defined in protocol yet)
		/// </summary>
		[DataMember]
		public string Version
		{
			get { return this.m_version; }	
			set { this.m_version = value; }
		}
		

	}
}
