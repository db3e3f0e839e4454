using Rennetix.Services.Setup;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represent the start and end address of the range for devices that will be detected via auto detection or will receive a new addresses.
    /// </summary>
    [DataContract]
    public class CSectionContentAutoAddressingRange : CCfgSectionContentBase, ICfgSectionContentAutoAddressingRange
    {
        /// <summary>
        /// StartAddress and EndAddress are bytes, so each one is limited to 0 to 255. No check in
        /// this class makes StartAddress less than or equal to EndAddress.
        /// </summary>
        public CSectionContentAutoAddressingRange()
        {
        }

        /// <summary>
        /// An address from which devices will received addresses or will be Auto detected.
        /// </summary>
        [DataMember]
        public byte StartAddress
        {
            get;
            set;
        }

        /// <summary>
        /// An address until which devices will received addresses or will be Auto detected.
        /// </summary>
        [DataMember]
        public byte EndAddress { get; set; }

        #region IValue Members

        /// <summary>
        /// The range has no single value to show, so the value text is always empty.
        /// </summary>
        public override string Value
        {
            get
            {
                string strUnit = string.Empty;
                return strUnit.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
