/*
 * Describes a meter as a plain serializable record rather than a CValue. It holds a nullable
 * total, a partial count, a maximum total, a name, a unit and an enable flag. The copy constructor
 * duplicates every field from another meter, which must not be null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	[DataContract]
	public class CMeter
	{
		public CMeter()
		{
			// Starts null rather than 0, so a new meter reports no total at all, which is distinct
			// from a total of zero.
			this.m_TotalValue = null;
			m_PartialValue = 0;
			this.m_Name = "";
			m_Unit = "";
			m_Enable = false;
			m_MaxTotalValue = 0;
		}

		/// <summary>
		/// TotalValue is copied as a nullable, so a source with no total yields a copy with none.
		/// </summary>
		public CMeter(CMeter meter)
		{
			this.m_TotalValue = meter.TotalValue;
			this.m_Name = meter.Name;
			this.m_Unit = meter.Unit;
			this.m_Enable = meter.Enable;
			this.m_MaxTotalValue = meter.MaxTotalValue;
			this.m_PartialValue = meter.PartialValue;
		}

		private ulong? m_TotalValue;
	    private ulong m_PartialValue;
		private string m_Name;
		private string m_Unit;
		private bool m_Enable;
	    private ulong m_MaxTotalValue;

		/// <summary>
		/// Total value of meter
		/// </summary>
		[DataMember]
		public ulong? TotalValue
		{
			get { return this.m_TotalValue; }
			set { this.m_TotalValue = value; }
		}

        [DataMember]
		public ulong MaxTotalValue
		{
			get { return this.m_MaxTotalValue; }
			set { this.m_MaxTotalValue = value; }
		}

		[DataMember]
		public string Name
		{
			get { return this.m_Name; }
			set { this.m_Name = value; }
		}

		[DataMember]
		public string Unit
		{
			get { return this.m_Unit; }
			set { this.m_Unit = value; }
		}

        [DataMember]
	    public ulong PartialValue
		{
			get { return this.m_PartialValue; }
			set { this.m_PartialValue = value; }
		}

		[DataMember]
		public bool Enable
		{
			get { return this.m_Enable; }
			set { this.m_Enable = value; }
		}
	}


}
