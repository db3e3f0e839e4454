/*
 * Data-contract value holding a list of CMeter entries, with a blank default unit and text forms.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	[DataContract]
	public class CMeters : CValue, IMeters
	{
		public CMeters()
		{
			// Starts with an empty list so that Meters is not null on a new instance.
			this.Meters = new List<CMeter>();
		}

        [DataMember]
        public List<CMeter> Meters { get; set; }

		public override string DefaultUnit
		{
			get	{ return " "; }
		}

		public override string Value
		{
			get { return this.Meters.ToString(); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}
	}
}
