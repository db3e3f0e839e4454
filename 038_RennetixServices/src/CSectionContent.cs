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
    /// Description de SMTP Client
    /// </summary>
    [DataContract]
    public class CSectionContentSMTPClientG50 : CCfgSectionContentBase, ICfgSectionSMTPClient, ICfgSectionContentSMTPClient
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public CSectionContentSMTPClientG50()
        {
            // Starts with an empty language list so readers get an empty collection, not null,
            // until languages are assigned.
            AvailableLanguage = new List<string>();
        }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.Activation" />
        /// </summary>
        [DataMember]
        public DHCP Activation { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.SMTPServerIPAddress" />
        /// </summary>
        [DataMember]
        public string SMTPServerIPAddress { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.Port" />
        /// </summary>
        [DataMember]
        public int Port { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.SecuredPort" />
        /// </summary>
        [DataMember]
        public int SecuredPort { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.Security" />
        /// </summary>
        [DataMember]
        public DHCP Security { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.Authentication" />
        /// </summary>
        [DataMember]
        public DHCP Authentication { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.UserName" />
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.Password" />
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.SourceEmailAddress" />
        /// </summary>
        [DataMember]
        public string SourceEmailAddress { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.DestinationEmailAddress1" />
        /// </summary>
        [DataMember]
        public string DestinationEmailAddress1 { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.DestinationEmailAddress2" />
        /// </summary>
        [DataMember]
        public string DestinationEmailAddress2 { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.DestinationEmailAddress3" />
        /// </summary>
        [DataMember]
        public string DestinationEmailAddress3 { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.DestinationEmailAddress4" />
        /// </summary>
        [DataMember]
        public string DestinationEmailAddress4 { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.DestinationEmailAddress5" />
        /// </summary>
        [DataMember]
        public string DestinationEmailAddress5 { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.Language" />
        /// </summary>
        [DataMember]
        public string Language { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.CriticalityThreshold" />
        /// </summary>
        [DataMember]
        public CriticalityTHD CriticalityThreshold { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.CycleTime" />
        /// </summary>
        [DataMember]
        public int CycleTime { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.IsSendTestMail" />
        /// </summary>
        [DataMember]
        public bool IsSendTestMail{ get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSMTPClient.AvailableLanguage" />
        /// </summary>
        [DataMember]
        public List<string> AvailableLanguage { get; set; }

        /// <summary>
        /// Sets the field rules of the e-mail client section. The base rules are set first, then
        /// one rule per check, and a field may carry more than one rule.
        /// </summary>
        public override void InitializeValidation()
        {
            // Keeps the rules set by the base section before the rules of this section are added.
            base.InitializeValidation();

            /*Validation fields initialization*/

            ValidationManager.SetRuleFor(() => SMTPServerIPAddress,
                  new IPValidator(),
                  "ValidationFieldIPAddress", new List<string>());

            // The string parameters 1 and 60 fill the message text and are written separately from
            // the validator bounds, so both must be changed together.
            ValidationManager.SetRuleFor(() => UserName,
                  new LengthOfStringValidator(1, 60), "UserNameErrorMessage", new List<string> { 1.ToString(), 60.ToString() });

            // Password length is limited to 1 to 20 characters; the message parameters repeat
            // those bounds.
            ValidationManager.SetRuleFor(() => Password,
                  new LengthOfStringValidator(1, 20), "PasswordErrorMessage", new List<string> { 1.ToString(), 20.ToString() });

            // The source address has two rules: a length of 1 to 30 characters and an e-mail
            // format check, each with its own message key.
            ValidationManager.SetRuleFor(() => SourceEmailAddress,
                new LengthOfStringValidator(1, 30), "EmailAddressLengthErrorMessage", new List<string> { 1.ToString(), 30.ToString() });

            // Second rule on the same property, reporting a format problem apart from a length
            // problem.
            ValidationManager.SetRuleFor(() => SourceEmailAddress,
                new EmailValidator(), "EmailAddressErrorMessage", new List<string>());

            // The first destination address is required: at least 1 character and at most 50.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress1,
                    new LengthOfStringValidator(1, 50), "EmailAddressLengthErrorMessage", new List<string> { 1.ToString(), 50.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress1,
                new EmailValidator(), "EmailAddressErrorMessage", new List<string>());

            // Destinations 2 to 5 accept an empty string (minimum length 0), unlike the first
            // destination.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress2,
                    new LengthOfStringValidator(0, 50), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 50.ToString() });

            // The true argument is passed to the e-mail check for every destination that may be
            // left empty.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress2,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            ValidationManager.SetRuleFor(() => DestinationEmailAddress3,
                    new LengthOfStringValidator(0, 50), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 50.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress3,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            // Destinations 4 and 5 are limited to 30 characters, while 2 and 3 allow 50.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress4,
                    new LengthOfStringValidator(0, 30), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 30.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress4,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            ValidationManager.SetRuleFor(() => DestinationEmailAddress5,
                    new LengthOfStringValidator(0, 30), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 30.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress5,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            // Cycle time must fit in an unsigned 16-bit value: 0 to 65535. The message parameters
            // are taken from UInt16 so the text shows the same bounds as the check.
            ValidationManager.SetRuleFor(() => CycleTime,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "CycleTimeErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            // Same 0 to 65535 bound as the cycle time; zero is accepted by this rule.
            ValidationManager.SetRuleFor(() => Port,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "PortErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            // The secured port has its own rule and message key, with the same 0 to 65535 bound as
            // the plain port.
            ValidationManager.SetRuleFor(() => SecuredPort,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "SecuredPortErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });
        }
        /// <summary>
        /// <see cref="ICfgValue.Value" />
        /// </summary>
        public override string Value
        {
            get
            {
                // This section has no single scalar value, so Value is always empty.
                string strValue = string.Empty;
                // The invariant culture has no effect on an empty string; the result is still
                // empty.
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
                // A section has no unit.
                return string.Empty;
            }
        }

        /// <summary>
        /// <see cref="ICfgValue.ToFormattedString(string, IFormatProvider)" />
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are ignored; the output is always the same empty Value.
            return Value;
        }
    }


    /// <summary>
    /// Description de SNMP BCMS
    /// </summary>
    [DataContract]
    public class CSectionContentSNMPBCMS : CCfgSectionContentBase, ICfgSectionCommunication, Rennetix.Services.Setup.ICfgSectionContentSNMP
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public CSectionContentSNMPBCMS()
        {
        }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.IPAddress" />
        /// </summary>
        [DataMember]
        public string IPAddress { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.SubnetMask" />
        /// </summary>
        [DataMember]
        public string SubnetMask { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.DefaultGateWay" />
        /// </summary>
        [DataMember]
        public string DefaultGateWay { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.DNSServer" />
        /// </summary>
        [DataMember]
        public string DNSServer { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.TrapDestination" />
        /// </summary>
        [DataMember]
        public string TrapDestination { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.TrapEnablePB1" />
        /// </summary>
        [DataMember]
        public bool TrapEnablePB1 { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.TrapEnablePB2" />
        /// </summary>
        [DataMember]
        public bool TrapEnablePB2 { get; set; }

        /// <summary>
        /// <see cref="ICfgSectionContentSNMP.IsSNMPAvailable" />
        /// </summary>
        [DataMember]
        public bool IsSNMPAvailable { get; set; }

        /// <summary>
        /// <see cref="ICfgValue.Value" />
        /// </summary>
        public override string Value
        {
            get
            {
                // Always empty; this section's data is held in its individual properties.
                string strValue = string.Empty;
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// <see cref="ICfgValue.ToFormattedString(string, IFormatProvider)" />
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores both arguments and returns the empty Value.
            return Value;
        }

        /// <summary>
        /// <see cref="ICfgValue.DefaultUnit" />
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                // No unit for this section.
                return string.Empty;
            }
        }

        /// <summary>
        /// All five address fields of this section, trap destination included, are checked by the
        /// same IP rule and message key.
        /// </summary>
        public override void InitializeValidation()
        {
            // Keeps the base section rules before the address rules are added.
            base.InitializeValidation();

            /*Validation fields initialization*/

            ValidationManager.SetRuleFor(() => IPAddress,
                  new IPValidator(),
                  "ValidationFieldIPAddress", new List<string>());

            // The subnet mask is checked as an IP address, the same way as the other address
            // fields.
            ValidationManager.SetRuleFor(() => SubnetMask,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());

            ValidationManager.SetRuleFor(() => DefaultGateWay,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());

            ValidationManager.SetRuleFor(() => DNSServer,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());

            // The trap destination is checked as an IP address like the interface settings.
            ValidationManager.SetRuleFor(() => TrapDestination,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());
        }
    }

    /// <summary>
    /// Description de SNTP Server
    /// </summary>
    [DataContract]
    public class CSectionContentSNTPServerG50 : CCfgSectionContentBase, ICfgSectionSNTPServer, ICfgSectionContentSNTPServer
    {
        /// <summary>
        /// Prefix joined to each DateTimeZone member name to form the string identifier of a time
        /// zone entry; changing it changes every key produced by AssignAvailableTimeZone.
        /// </summary>
        private string TimeZoneStr = "DateTimeZone_";

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public CSectionContentSNTPServerG50()
        {
            // The time zone list is filled on construction so a new instance always exposes the 34
            // entries.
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
        /// Rebuilds the selectable time zone list from scratch, replacing any list already held,
        /// with 34 entries ordered from UTC-12 to UTC+13, including half-hour offsets and the +5:45
        /// offset.
        /// </summary>
        private void AssignAvailableTimeZone()
        {
            AvailableTimeZone = new List<EnumValue>();
            // Each entry pairs the numeric Value with a resource key built from the prefix plus
            // the enum member name, e.g. "DateTimeZone_UTCMinus12". The Value numbers run 0 to 33
            // in list order, so inserting a zone in the middle shifts every later number.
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
            AvailableTimeZone.Add(new EnumValue() { Value = 14, EnumStringId = TimeZoneStr + DateTimeZone.UTC.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 15, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus1.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 16, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus2.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 17, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 18, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus3AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 19, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 20, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus4AndHalf.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 21, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5.ToString() });
            AvailableTimeZone.Add(new EnumValue() { Value = 22, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus5AndHalf.ToString() });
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
            AvailableTimeZone.Add(new EnumValue() { Value = 33, EnumStringId = TimeZoneStr + DateTimeZone.UTCPlus13.ToString() });
        }

        /// <summary>
        /// Sets the rules of the time server section: the server address is checked as an IP
        /// address, and both cycle times and the port are checked against the 0 to 65535 range.
        /// </summary>
        public override void InitializeValidation()
        {
            // Keeps the base section rules before the time server rules are added.
            base.InitializeValidation();

            /*Validation fields initialization*/

            ValidationManager.SetRuleFor(() => SNTPServerIPAddress,
                  new IPValidator(),
                  "ValidationFieldIPAddress", new List<string>());

            // The slave and gateway cycle times share the 16-bit range but each uses its own
            // message key.
            ValidationManager.SetRuleFor(() => SlaveCyclicTime,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "SlaveCyclicTimeErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            ValidationManager.SetRuleFor(() => GatewayCyclicTime,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "GatewayCyclicTimeErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            // The port bound repeats the one used for the e-mail client ports.
            ValidationManager.SetRuleFor(() => SNTPServerPort,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "SNTPServerPortErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });
        }

        /// <summary>
        /// <see cref="ICfgValue.Value" />
        /// </summary>
        public override string Value
        {
            get
            {
                // Always empty; the time server settings live in the separate properties.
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
                // No unit for this section.
                return string.Empty;
            }
        }

        /// <summary>
        /// <see cref="ICfgValue.ToFormattedString(string, IFormatProvider)" />
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider; the result is always empty.
            return Value;
        }
    }
}
