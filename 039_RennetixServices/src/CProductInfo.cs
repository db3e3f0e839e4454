/*
 * Holds a product's name and optional numeric ID as a serializable CValue. Value and
 * ToFormattedString both return the name, which is null until set, with an empty unit. The nested
 * EDeviceType enum lists device types by fixed number.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	using Rennetix.Services;
	using Rennetix.Services.Ident;

	/// <summary>
	/// ProductInfo Protocol V2
	/// </summary>
	[DataContract]
	public class CProductInfo : CValue, IProductInfo
	{

		public enum EDeviceType
		{
			// Expected values coming from Silabs over modbus
			None  = 0,
	  
			/// <summary>
			/// Numbers run without gaps from 1 to 21. A new type takes the next free number,
			/// because existing entries must keep their values to match the incoming data.
			/// </summary>
			A40v2 = 1,
			A40v3 = 2,
			A60 = 3,
			N300 = 4,
			N600 = 5,
			A20 = 6,
			A20v3 = 7,
			A10v3 = 8,
			E53 = 9,
			CountisCi = 10,
			CMv2 = 11,
			AP = 12,
			E33 = 13,
			E34 = 14,
			E43 = 15,
			E44 = 16,
			E63 = 17,
			ECI = 18,
			ECI2 = 19,
			ECI3 = 20,
            A14 = 21

		}

		#region Constructors

		public CProductInfo()
		{
		}

		#endregion

        #region IProductInfo Members

		/// <summary>
		/// Value of the product type
		/// </summary>
		[DataMember]
		public string ProductName
		{
            get { return this.m_ProductName; }
            set { this.m_ProductName = value; }
		}

	    private string m_ProductName;


		/// <summary>
		/// Product id
		/// </summary>
		[DataMember]
		public int? ProductID
		{
			// Nullable, so an unset ID stays null rather than reading as 0.
			get { return this.m_ProductID; }
			set { this.m_ProductID = value; }
		}

	    private int? m_ProductID;

		public override string Value
		{
			get { return this.ProductName; }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}

		public override string DefaultUnit
		{
			get { return String.Empty; }
		}
    
        #endregion
		
	}
}
