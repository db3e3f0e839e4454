/*
 * Carries the number of the LED a device is asked to blink, as a serializable CValue. BlinkLED is
 * its only data, and its value, unit and formatted text are all empty strings.
 */
using Rennetix.Services.Setup;
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CBlinkDeviceNM : CValue, IBlinkDevice
    {        
        public CBlinkDeviceNM()
            : base()
        {
        }

        /// <summary>
        /// The led device that should blink.
        /// </summary>
        [DataMember]
        public int BlinkLED
        {
            get;
            set;
        }

        /// <summary>
        /// Returns an empty string every time; converting an empty string with the invariant
        /// culture leaves it unchanged.
        /// </summary>
        public override string Value
        {
            get
            {
                string strUnit = string.Empty;
                return strUnit.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
    }
}
