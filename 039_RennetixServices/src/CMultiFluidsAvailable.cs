/*
 * Collects available-fluid entries in a list and exposes them as one CValue. Value and
 * ToFormattedString both join the entries' values, the list starts empty and there is no unit.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CMultiFluidsAvailable : CValue, Rennetix.Services.Metrology.IMultiFluidsAvailable
    {
		public CMultiFluidsAvailable()
		{
			// An empty list makes Value return an empty string; a null list set through the
			// property makes it throw.
			multiFluidsAvailable = new List<IMultiFluidAvailable>();
		}

		public override string Value
		{
			get
			{
				// The entries' values, joined by commas.
				return string.Join(", ", MultiFluidsAvailable.ConvertAll(f => f.Value));
			}
		}

		public override string DefaultUnit
		{
			get
			{
				return "";
			}
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return Value;
		}

		private List<IMultiFluidAvailable> multiFluidsAvailable;
		[DataMember]
		public List<IMultiFluidAvailable> MultiFluidsAvailable
		{
			get { return multiFluidsAvailable; }
			set { multiFluidsAvailable = value; }
		}

    }
}
