/*
 * Holds an on/off state as a serializable CValue. Value writes the flag as "True" or "False" in
 * invariant form, ignores any format, and has no unit.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	[DataContract]
	public class COnOff : CValue , IOnOff
	{
		#region Constructors

		public COnOff()
		{
		}

		public COnOff(bool on_off)
		{
            this.m_onOff = on_off;
		}

		public COnOff(string on_off)
		{
			// Only the exact string "1" means on; "true", "01", " 1" and null all give off.
			if (on_off == "1")
			{
                this.m_onOff = true;
			}
			else
			{
                this.m_onOff = false;
			}
		}
		#endregion


		private bool m_onOff = false;

		[DataMember]
		public bool IsOn
		{
			get { return this.m_onOff; }	
			set { this.m_onOff = value; }
		}
		
		

		public override string Value
		{
			get { return this.m_onOff.ToString(CultureInfo.InvariantCulture); }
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
