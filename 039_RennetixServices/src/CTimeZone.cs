/*
 * Holds a time-zone setting as configuration section content: the selected DateTimeZone and the
 * list of zones a user may choose from. The constructor fills that list, pairing running numbers 0
 * to 33 with string ids built from a fixed prefix and an enum member name. The IValue members
 * report nothing about the selection: Value and ToFormattedString both yield an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Ixvetia.Validation;

using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// CTimeZone class, represent the svc id 'Timezone' 
    /// </summary>
    [DataContract]
    public class CTimeZone : CCfgSectionContentBase, ITimeZone
    {
        /// <summary>
        /// Field initializers, including TimeZoneStr, run before this body, so the prefix is in
        /// place when the list is built. Each instance gets its own new list.
        /// </summary>
        public CTimeZone()
        {
            AssignAvailableTimeZone();
        }

        /// <summary>
        /// The constructor never sets this, so a new instance holds the enum's zero value until a
        /// caller assigns one.
        /// </summary>
        [DataMember]
        public DateTimeZone TimeZone { get; set; }

        /// <summary>
        /// The public setter replaces the list built in the constructor. Nothing here checks that
        /// TimeZone is one of the listed entries.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableTimeZone { get; set; }

        #region Availables TimeZone

        /// <summary>
        /// Les clefs des timeZones
        /// </summary>
        private string TimeZoneStr = @"DateTimeZone_";

        /// <summary>
        /// /parametrage de la liste des timezone possible
        /// </summary>
        private void AssignAvailableTimeZone()
        {

            // A new list is made on every call, so the entries are never added twice to the same
            // list.
            AvailableTimeZone = new List<EnumValue>();

            // Adding the enum to a string calls its ToString, which gives the member name, so this
            // id is DateTimeZone_UTCMinus12. The Value numbers are literals in list order, not
            // casts of the enum, so they run 0 to 33 whatever the enum's own numbering is.
            AvailableTimeZone.Add(new EnumValue() { Value = 0, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus12 });
            AvailableTimeZone.Add(new EnumValue() { Value = 1, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus11 });
            AvailableTimeZone.Add(new EnumValue() { Value = 2, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus10 });
            AvailableTimeZone.Add(new EnumValue() { Value = 3, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus9 });
            AvailableTimeZone.Add(new EnumValue() { Value = 4, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus8 });
            AvailableTimeZone.Add(new EnumValue() { Value = 5, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus7 });
            AvailableTimeZone.Add(new EnumValue() { Value = 6, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus6 });
            AvailableTimeZone.Add(new EnumValue() { Value = 7, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus5 });
            // Half-hour zones sit in sequence between the whole hours: Value 8 is paired with
            // DateTimeZone_UTCMinus4AndHalf, which moves UTCMinus4 to Value 9.
            AvailableTimeZone.Add(new EnumValue() { Value = 8, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4AndHalf });
            AvailableTimeZone.Add(new EnumValue() { Value = 9, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4 });
            AvailableTimeZone.Add(new EnumValue() { Value = 10, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3AndHalf });
            AvailableTimeZone.Add(new EnumValue() { Value = 11, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3 });
            AvailableTimeZone.Add(new EnumValue() { Value = 12, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus2 });
            AvailableTimeZone.Add(new EnumValue() { Value = 13, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus1 });
            AvailableTimeZone.Add(new EnumValue() { Value = 14, EnumStringId = TimeZoneStr + DateTimeZone.UTC });
            AvailableTimeZone.Add(new EnumValue() { Value = 15, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus1 });
            AvailableTimeZone.Add(new EnumValue() { Value = 16, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus2 });
            AvailableTimeZone.Add(new EnumValue() { Value = 17, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3 });
            AvailableTimeZone.Add(new EnumValue() { Value = 18, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3AndHalf });
            AvailableTimeZone.Add(new EnumValue() { Value = 19, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4 });
            AvailableTimeZone.Add(new EnumValue() { Value = 20, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4AndHalf });
            AvailableTimeZone.Add(new EnumValue() { Value = 21, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5 });
            AvailableTimeZone.Add(new EnumValue() { Value = 22, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5AndHalf });
            // This is the only entry whose name ends in And45 rather than AndHalf. It sits between
            // UTCPlus5AndHalf and UTCPlus6.
            AvailableTimeZone.Add(new EnumValue() { Value = 23, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5And45 });
            AvailableTimeZone.Add(new EnumValue() { Value = 24, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6 });
            AvailableTimeZone.Add(new EnumValue() { Value = 25, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6AndHalf });
            AvailableTimeZone.Add(new EnumValue() { Value = 26, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus7 });
            AvailableTimeZone.Add(new EnumValue() { Value = 27, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus8 });
            AvailableTimeZone.Add(new EnumValue() { Value = 28, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9 });
            AvailableTimeZone.Add(new EnumValue() { Value = 29, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9AndHalf });
            AvailableTimeZone.Add(new EnumValue() { Value = 30, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus10 });
            AvailableTimeZone.Add(new EnumValue() { Value = 31, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus11 });
            AvailableTimeZone.Add(new EnumValue() { Value = 32, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus12 });
            // This is the last entry. A zone added after it would take Value 34 to keep the
            // numbering unbroken.
            AvailableTimeZone.Add(new EnumValue() { Value = 33, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus13 });

        }

        #endregion
        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            get
            {
                // Always empty, whatever TimeZone holds: ToString on a string ignores the provider
                // and returns the same text.
                string str = string.Empty;
                return str.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider, so the formatted text is always empty too.
            return this.Value;
        }
        #endregion
    }
}
