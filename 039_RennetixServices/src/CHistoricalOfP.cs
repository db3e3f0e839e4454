/*
 * Stores power readings keyed by date and time as a serializable CValue. The map passed to the
 * constructor or set through HistoricalOfP is held as the same instance, not copied. Value and
 * ToFormattedString both return the map's own ToString.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	/// <summary>
	/// storing historical of read power
	/// </summary>
	[DataContract]
	public class CHistoricalOfP : CValue, IHistoricalOfP
	{
		#region Constructors

		public CHistoricalOfP()
		{
		}

		public CHistoricalOfP(Dictionary<DateTime, CP> historicalOfP)
		{
			this.m_historicalOfP = historicalOfP;
		}
		#endregion


		public override string Value
		{
            // Throws when no map was set, as after the parameterless constructor.
            get { return m_historicalOfP.ToString(); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}

		public override string DefaultUnit
		{
			get { return " "; }
		}


		private Dictionary<DateTime, CP> m_historicalOfP;

		/// <summary>
		///historical of past powers, stored by timedate
		/// </summary>
		[DataMember]
		public Dictionary<DateTime, CP> HistoricalOfP
		{
			get { return this.m_historicalOfP; }	
			set { this.m_historicalOfP = value; }
		}
	}
}
