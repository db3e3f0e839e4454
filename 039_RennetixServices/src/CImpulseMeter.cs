/*
 * Describes impulse meter inputs as serializable CValue types. CImpulseMeter holds a reading, its
 * name, unit, enable and reset flags and a maximum. CImpulseMeterNM adds an input number, and
 * CImpulseMeters collects meters in a list. Copy constructors chain, so CImpulseMeterNM copies the
 * shared fields through CImpulseMeter before adding its own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
	[DataContract]
	public class CImpulseMeter : CValue
	{
		public CImpulseMeter()
		{
			this.m_MeterValue = 0;
			this.m_Name = "";
			m_Unit = "";
			m_Enable = false;
			m_MaxValue = 0;
			m_IsReset = false;
		}

		/// <summary>
		/// Copies every field from meter, which must not be null.
		/// </summary>
		public CImpulseMeter(CImpulseMeter meter)
		{
			this.m_MeterValue = meter.MeterValue;
			this.m_Name = meter.Name;
			this.m_Unit = meter.Unit;
			this.m_Enable = meter.Enable;
			m_MaxValue = meter.MaxValue;
			m_IsReset = meter.IsReset;
		}

		private double m_MeterValue;
		private string m_Name;
		private string m_Unit;
		private bool m_Enable;
	    private bool m_IsReset;
	    private ulong m_MaxValue;

		[DataMember]
		public double MeterValue
		{
			get { return this.m_MeterValue; }
			set { this.m_MeterValue = value; }
		}

	    [DataMember]
	    public ulong MaxValue
	    {
            get { return m_MaxValue; }
            set { this.m_MaxValue = value; }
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
		public bool Enable
		{
			get { return this.m_Enable; }
			set { this.m_Enable = value; }
		}

		[DataMember]
		public bool IsReset
		{
			get { return this.m_IsReset; }
			set { this.m_IsReset = value; }
		}

		public override string Value
		{
			// The invariant culture keeps the decimal point fixed, so 12.5 gives "12.5" on any
			// machine.
			get { return this.MeterValue.ToString(CultureInfo.InvariantCulture); }
		}

		public override string DefaultUnit
		{
			// The unit comes from Unit, so it is empty for a new meter but null if Unit is set to
			// null.
			get	{ return this.Unit; }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// Unlike Value, this honours the caller's format and provider; format "F1" with the
			// invariant culture turns 12.345 into "12.3".
			return this.MeterValue.ToString(format, provider);
		}
	}

	[DataContract]
	public class CImpulseMeterNM : CImpulseMeter
	{
		public CImpulseMeterNM()
		{
			this.m_InputNumber = 0;
		}

		public CImpulseMeterNM(CImpulseMeterNM meterNM)
			: base(meterNM)
		{
			this.m_InputNumber = meterNM.InputNumber;
		}


		private int m_InputNumber;
		[DataMember]
		public int InputNumber
		{
			get { return this.m_InputNumber; }
			set { this.m_InputNumber = value; }
		}

	}  


	[DataContract]
	public class CImpulseMeters : CValue, IInputMeters
	{
		public CImpulseMeters()
		{
			// Starts empty so callers can add meters at once; Value throws if Meters is later set
			// to null.
			this.Meters = new List<CImpulseMeter>();
		}

		[DataMember]
		public List<CImpulseMeter> Meters { get; set; }

		public override string Value
		{
			get { return this.Meters.ToString(); }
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
