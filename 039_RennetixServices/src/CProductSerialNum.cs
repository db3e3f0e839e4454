/*
 * Holds a product serial number string as a serializable CValue. The constructor or the
 * SerialNumber setter stores it. Value and ToFormattedString return it unchanged, ignoring format
 * and provider, with an empty unit.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	using Rennetix.Services;
	using Rennetix.Services.Ident;

	/// <summary>
	/// ProductSerialNum Protocol V2
	/// </summary>
	[DataContract]
	public class CProductSerialNum : CValue, IProductSerialNum
	{
		#region Constructors

		public CProductSerialNum()
		{
		}

		public CProductSerialNum(string serialNum)
		{
			this.m_SerialNum = serialNum;
		}
		#endregion


        #region IProductSerialNum - - - - - - -

		/// <summary>
		/// Protected so subclasses can read or set it directly. Value reads this field, so both
		/// routes give the same result.
		/// </summary>
		protected string m_SerialNum;
		/// <summary>
		/// Serial Number
		/// </summary>
		[DataMember]
        public string SerialNumber
		{
			get { return this.m_SerialNum; }	
			set { this.m_SerialNum = value; }
		}
		
		#endregion
		

		public override string Value
		{
			get { return this.m_SerialNum; }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}

		public override string DefaultUnit
		{
			get { return string.Empty; }
		}

    }


}
