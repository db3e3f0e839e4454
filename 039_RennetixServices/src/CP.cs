using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	/// <summary>
	/// Active power in watts.
	/// </summary>
	[DataContract]
	public class CP : CValue , IP
	{
		#region Constructors

		public CP()
		{
		}

		public CP(string watts)
		{
			// Invariant-culture parse. A malformed string throws, and null gives 0.
			this.m_watts = Convert.ToDouble(watts, CultureInfo.InvariantCulture);
		}

		public CP(double watts)
		{
			this.m_watts = watts;
		}
		#endregion


		private double m_watts;

		///<sumary>
		/// the power in watts
		/// </sumary>
		[DataMember]
		public double Watts
		{
			get { return this.m_watts; }	
			set { this.m_watts = value; }
		}
		
		public double kWatts
		{
			// Example: 2500 W gives 2.5 kW. The float literal is widened to double, and 1000 is
			// represented exactly.
			get { return this.m_watts / 1000.0f; }
		}
	
		public override string DefaultUnit
		{
			get { return "Watts"; }
		}

		public override string Value
		{
			get { return this.Watts.ToString(CultureInfo.InvariantCulture); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Watts.ToString(format, provider);
		}

	}

	/// <summary>
	/// Power with a date and time
	/// </summary>
	[DataContract]
	public class CPMinMax : CP, IDateTime
	{
		/// <summary>
		/// ToPower values with a datetime
		/// </summary>
		private DateTime? m_DateTimeValue = null;

		/// <summary>
		/// The power value with time value of power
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
