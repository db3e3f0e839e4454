using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	/// <summary>
	/// Phase angle in degrees.
	/// </summary>
	[DataContract]
	public class CPhi : CValue , IPhi
	{
		#region Constructors

		public CPhi()
		{
		}

		public CPhi(string degree)
		{
			// Invariant-culture parse. A bad string throws and null gives 0.
			this.m_degree = Convert.ToSingle(degree, CultureInfo.InvariantCulture);
		}

		public CPhi(float degree)
		{
			this.m_degree = degree;
		}
		#endregion


		public override string DefaultUnit
		{
			get { return "°"; }
		}

		public override string Value
		{
			// Invariant culture keeps the output locale independent.
			get { return this.Degree.ToString(CultureInfo.InvariantCulture); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Degree.ToString(format, provider);
		}

		protected float m_degree;

		/// <summary>
		///Degree The phi of the power factor in degrees,
		/// of the cosPhi.
		/// </summary>
		[DataMember]
		public float Degree
		{
			get { return this.m_degree; }	
			set { this.m_degree = value; }
		}
	}
}
