/*
 * Current value stored in milliamps and reported in amps; text input is in amps, while numeric
 * input is in milliamps.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
	public class CI : CValue
					      , II
	{
		#region constructors
		public CI()
		{ }

		public CI(string A)
		{
			// Invariant-culture parse in amps, scaled to mA: "1.5" stores 1500, which Amps turns
			// back into 1.5.
			m_mA = System.Convert.ToDouble(A, CultureInfo.InvariantCulture)*1000;
		}
        
		public CI(double mA)
		{
			m_mA = mA;
		}

        public double Amps
        {
            get { return MilliAmps / 1000; }
        }

		#endregion

		#region properties
		private double m_mA;
        /// <summary>
        /// Only this property is serialized, so the contract carries milliamps, not amps.
        /// </summary>
        [DataMember]
        public double MilliAmps
		{
			get {  return m_mA;}
            set { m_mA = value; }
		}

        public override string DefaultUnit
        {
            get
            {
                return "A";
            }
        }

        public override string Value
        {
            get { return Amps.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Amps.ToString(format, provider);
        }
	#endregion
	}
}
