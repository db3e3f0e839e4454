/*
 * Holds the SNTP server settings of a configuration section and exchanges them through
 * data-contract serialization. The constructor fills AvailableTimeZone with the fixed list of time
 * zones a user may pick. InitializeValidation registers range and address rules for the editable
 * numbers and the server address. Value, DefaultUnit and ToFormattedString each return an empty
 * string, so the section carries no single value of its own.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using Ixvetia.Validation;
using Rennetix.Services.Setup;
using System.Reflection.Emit;
using System.Globalization;
using System.Resources;
using Ixvetia.Framework.Extension;
using System.Windows;
using Ixvetia.Common.Misc.Extensions;

namespace Rennetix.Services
{
    /// <summary>
    /// Description de SNTP Server
    /// </summary>
    [DataContract]
    public class CSectionContentSNTPServerG50 : CCfgSectionContentBase, ICfgSectionSNTPServer, ICfgSectionContentSNTPServer
    {
        /// <summary>
        /// Prefix for every EnumStringId in AvailableTimeZone; the field initializer runs before
        /// the constructor body, so it is already set when AssignAvailableTimeZone reads it.
        /// </summary>
        private string TimeZoneStr = "DateTimeZone_";

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public CSectionContentSNTPServerG50()
        {
            // Builds the time zone list on construction; with DataContractSerializer, constructors
            // do not run on deserialization, so the list then comes from the serialized
            // AvailableTimeZone member instead.
            AssignAvailableTimeZone();
        }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.Activation" />
        /// </summary>
        [DataMember]
        public DHCP Activation { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.SNTPServerIPAddress" />
        /// </summary>
        [DataMember]
        public string SNTPServerIPAddress { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.SNTPServerPort" />
        /// </summary>
        [DataMember]
        public int SNTPServerPort { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.SlaveTimeUpdate" />
        /// </summary>
        [DataMember]
        public DHCP SlaveTimeUpdate { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.GatewayCyclicTime" />
        /// </summary>
        [DataMember]
        public int GatewayCyclicTime { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.SlaveCyclicTime" />
        /// </summary>
        [DataMember]
        public int SlaveCyclicTime { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.GatewayTimeZone" />
        /// </summary>
        [DataMember]
        [AttrJBusVersionDependent]
        public DateTimeZone GatewayTimeZone { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.GatewayGMTTimeZone" />
        /// </summary>
        [DataMember]
        [AttrJBusVersionDependent]
        public DateTimeZoneGMT GatewayGMTTimeZone { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.DayLightSavingTime" />
        /// </summary>
        [DataMember]
        [AttrJBusVersionDependent]
        public DHCP DayLightSavingTime { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNTPServer.AvailableTimeZone" />
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableTimeZone { get; set; }

        /// <summary>
        /// Replaces AvailableTimeZone with 34 entries whose Value runs from 0 to 33 in list order,
        /// so an entry's Value equals its index. Value is a literal position, not the enum's
        /// underlying number. The zones are ordered by offset with the half-hour and 45-minute
        /// zones interleaved, so inserting one shifts the Value of every later entry.
        /// </summary>
        private void AssignAvailableTimeZone()
        {
            AvailableTimeZone = new List<EnumValue>();
            // The string id joins the prefix and the enum member name, so this entry gets Value 0
            // and the id "DateTimeZone_UTCMinus12".
            AvailableTimeZone.Add(new EnumValue() { Value = 0, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus12.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 1, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus11.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 2, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus10.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 3, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus9.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 4, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus8.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 5, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus7.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 6, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus6.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 7, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus5.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 8, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 9, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus4.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 10, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 11, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus3.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 12, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus2.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 13, EnumStringId = TimeZoneStr + DateTimeZone.UTCMinus1.ToString() });
            // UTC sits in the middle of the list at Value 14, after the fourteen negative offsets.
            AvailableTimeZone.Add(new EnumValue() { Value = 14, EnumStringId = TimeZoneStr + DateTimeZone.UTC.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 15, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus1.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 16, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus2.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 17, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 18, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 19, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 20, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 21, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 22, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5AndHalf.ToString() });
            // The only 45-minute zone, numbered 23 between the half-hour zone at 22 and UTCPlus6
            // at 24.
            AvailableTimeZone.Add(new EnumValue() { Value = 23, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5And45.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 24, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 25, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus6AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 26, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus7.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 27, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus8.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 28, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 29, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus9AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 30, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus10.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 31, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus11.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 32, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus12.ToString() });
            // Last entry; a new zone added after it would take Value 34.
            AvailableTimeZone.Add(new EnumValue() { Value = 33, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus13.ToString() });
        }

        /// <summary>
        /// Registers one rule per checked property. Each rule pairs a lambda naming the property
        /// with a validator, a message id and the arguments for that message. The IP address rule
        /// passes an empty argument list because its message has no bounds to show.
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules are registered before this class adds its own.
            base.InitializeValidation();

            /*Validation fields initialization*/

            ValidationManager.SetRuleFor(() => SNTPServerIPAddress,
                  new IPValidator(),
                  "ValidationFieldIPAddress", new List<string>());

            // Limits the slave cycle time to 0 through 65535; the message arguments "0" and
            // "65535" come from the same UInt16 limits as the validator bounds, so message and
            // check agree.
            ValidationManager.SetRuleFor(() => SlaveCyclicTime,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "SlaveCyclicTimeErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            // Same 0 to 65535 range and message arguments as the slave cycle time.
            ValidationManager.SetRuleFor(() => GatewayCyclicTime,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "GatewayCyclicTimeErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            // The port uses the 0 to 65535 range, the span of a 16-bit port number.
            ValidationManager.SetRuleFor(() => SNTPServerPort,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "SNTPServerPortErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });
        }

        /// <summary>
        /// <see cref="ICfgValue.Value" />
        /// </summary>
        public override string Value
        {
            // String.ToString with a format provider returns the string unchanged, so the result
            // is always empty.
            get
            {
                string strValue = string.Empty;
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// <see cref="ICfgValue.DefaultUnit" />
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                // The section has no unit.
                return string.Empty;
            }
        }

        /// <summary>
        /// <see cref="ICfgValue.ToFormattedString(string, IFormatProvider)" />
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider and returns Value, so the result is always empty.
            return Value;
        }
    }
}
