using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	/// <summary>
	/// Power factor (cos phi). It has no unit.
	/// </summary>
	[DataContract]
	public class CpF : CValue , IpF
	{
		#region Constructors

		public CpF()
		{
		}

		public CpF(string cosphi)
		{
			// Parses with the invariant culture, so "0.95" reads the same by any locale. A
			// non-numeric string throws, and null gives 0.
			this.m_cosPhi = Convert.ToDouble(cosphi, CultureInfo.InvariantCulture);
		}

		public CpF(double cosphi)
		{
			this.m_cosPhi = cosphi;
		}
		#endregion

		public override string DefaultUnit
		{
			get { return ""; }
		}

		public override string Value
		{
			// Uses invariant output, so the value always has a '.' separator, unlike the string
			// constructor, which parses by locale.
			get { return this.CosPhi.ToString(CultureInfo.InvariantCulture); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.CosPhi.ToString(format, provider);
		}


		protected double m_cosPhi;

		///<sumary>
		///The CosPhi value
		///</sumary>
		[DataMember]
		public double CosPhi
		{
			get { return this.m_cosPhi; }	
			set { this.m_cosPhi = value; }
		}
		

	}

   

	/// <summary>
	/// cos phi value with a date and time
	/// </summary>
	[DataContract]
	public class CpFMinMax : CpF, IDateTime
	{
		/// <summary>
		/// Date and time of the cos phi value
		/// </summary>
		private DateTime? m_DateTimeValue = null;

		/// <summary>
		/// Date and time of the cos phi value
		/// </summary>
		[DataMember]
		public DateTime? DateTimeValue
		{
			get
			{
				return m_DateTimeValue;
			}
			set
			{
				m_DateTimeValue = value;
			}
		}
	}

}
