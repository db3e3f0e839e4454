/*
 * Holds EN50160 log entries as serializable CValue types. CEN50160Log pairs an array of logged
 * values with a Marked flag, and CEN50160LogRef adds a Reference value whose check is layered on
 * the base Equals. CEN50160Logs and CDiagnosticEvents are containers whose Value is a fixed label
 * or an empty string. CDiagnosticEvents also reports whether the device holds more data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Metrology;

namespace Rennetix.Services
{
    [DataContract]
    public class CEN50160Log : CValue
    {
        [DataMember]
        public bool Marked { get; set; }

        [DataMember]
        public CValue[] LogValue { get; set; }

        public override string Value
        {
            get
            {
                // Shows only the first logged value, so LogValue must be non-null and hold at
                // least one element or this throws.
                return string.Format("EN50160 Measure : {0} IsMarked={1}", LogValue[0], Marked);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Compares element by element over this LogValue's length. Logs whose LogValue lengths
        /// differ are not equal. Elements of this log must not be null. GetHashCode is not
        /// overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool isEqual = false;

            CEN50160Log cEN50160LogObj = obj as CEN50160Log;

            if (cEN50160LogObj != null)
            {
                // A null LogValue on either side throws here rather than returning false. Equal
                // lengths start the result as true, while lengths 3 and 2 give false and the loop
                // never runs.
                isEqual = this.LogValue.Length == cEN50160LogObj.LogValue.Length;

                // compare all values
                for (int i = 0; isEqual && i < this.LogValue.Length; i++)
                {
                    isEqual &= this.LogValue[i].Equals(cEN50160LogObj.LogValue[i]);
                }

                // Checked after the values, so two logs with equal values but different Marked
                // flags are unequal.
                isEqual &= this.Marked == cEN50160LogObj.Marked;

            }

            return isEqual;
        }

    }

    [DataContract]
    public class CEN50160LogRef : CEN50160Log
    {

        [DataMember]
        public CValue Reference { get; set; }

        public override string Value
        {
            get
            {
                return string.Format("EN50160 Measure : {0} IsMarked={1} (Ref= {2}", LogValue[0], Marked, Reference);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override bool Equals(object obj)
        {
            bool isEqual = false;

            // Starts from the base comparison of LogValue and Marked. A CEN50160LogRef argument
            // passes the base type test because it derives from CEN50160Log.
            isEqual = base.Equals(obj);

            CEN50160LogRef cEN50160LogObjRef = obj as CEN50160LogRef;
            // When obj is a plain CEN50160Log, no Reference is compared and the base result
            // stands. When it is a CEN50160LogRef, this Reference must be non-null.
            if (cEN50160LogObjRef != null)
            {
                isEqual &= this.Reference.Equals(cEN50160LogObjRef.Reference);
            }

            return isEqual;
        }
    }

    [DataContract]
    public class CEN50160Logs : CHistory, IEN50160Logs
    {
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Value
        {
            get
            {
                return string.Format("EN50160 Logs");
            }
        }
    }
    

	/// <summary>
	/// List of Diganostic Events
	/// </summary>
    [DataContract]
	public class CDiagnosticEvents : CValue, Rennetix.Services.Quality.IDiagnosticEvents
	{
		public CDiagnosticEvents()
		{
            // Starts with an empty list so callers can add events without a null check.
            Events = new List<CDiagnosticEvent>();
		}

        /// <summary>
        /// Events list
        /// </summary>
		[DataMember]
		public List<CDiagnosticEvent> Events { get; set; }

        /// <summary>
        /// Is there any more data in device
        /// </summary>
		[DataMember]
        public bool IsMoreDataAvailable { get; set; }

		public override string Value
		{
			get
			{
				// Always yields an empty string; the events themselves are reached through Events,
				// not Value.
				string value = string.Empty;
				return value.ToString(CultureInfo.InvariantCulture);
			}
		}

		public override string DefaultUnit
		{
			get
			{
				return string.Empty;
			}
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return Value;
		}

	}

}
