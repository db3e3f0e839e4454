/*
 * Holds two serializable configuration section contents: SMTP client mail settings and SNMP
 * network settings. Each class exposes its settings as data-contract properties and overrides
 * InitializeValidation, which first calls the base class and then attaches a rule to each field
 * that needs checking. Neither class reports a value of its own: Value and DefaultUnit both return
 * an empty string, and ToFormattedString ignores its arguments and returns Value. Only the SMTP
 * class sets any state in its constructor; the SNMP constructor is empty.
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
            // Starts the language list empty rather than null. DataContractSerializer does not run
            // constructors when it deserializes, so after a load the list holds whatever the
            // serialized data carries for AvailableLanguage.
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
        /// Registers the SMTP field rules. Some fields get two rules, one for length and one for
        /// format, and each rule is registered with its own message key.
        /// </summary>
        public override void InitializeValidation()
        {
            // Calls the base first so that the base class's rules are in place before the
            // SMTP-specific ones below are added.
            base.InitializeValidation();

            /*Validation fields initialization*/

            ValidationManager.SetRuleFor(() => SMTPServerIPAddress,
                  new IPValidator(),
                  "ValidationFieldIPAddress", new List<string>());

            // Each lambda identifies the property the rule belongs to. The list supplies the
            // arguments for the message, so a user name of 61 characters is reported with the
            // values "1" and "60".
            ValidationManager.SetRuleFor(() => UserName,
                  new LengthOfStringValidator(1, 60), "UserNameErrorMessage", new List<string> { 1.ToString(), 60.ToString() });

            // The password uses the same length check as the user name, but with a maximum of 20
            // instead of 60.
            ValidationManager.SetRuleFor(() => Password,
                  new LengthOfStringValidator(1, 20), "PasswordErrorMessage", new List<string> { 1.ToString(), 20.ToString() });

            // The source address must be 1 to 30 characters long. The next rule also checks its
            // e-mail format.
            ValidationManager.SetRuleFor(() => SourceEmailAddress,
                new LengthOfStringValidator(1, 30), "EmailAddressLengthErrorMessage", new List<string> { 1.ToString(), 30.ToString() });

            ValidationManager.SetRuleFor(() => SourceEmailAddress,
                new EmailValidator(), "EmailAddressErrorMessage", new List<string>());

            // The first destination address is required: its minimum length is 1 and its maximum
            // is 50.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress1,
                    new LengthOfStringValidator(1, 50), "EmailAddressLengthErrorMessage", new List<string> { 1.ToString(), 50.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress1,
                new EmailValidator(), "EmailAddressErrorMessage", new List<string>());

            // Destinations 2 to 5 use a minimum length of 0, unlike destination 1.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress2,
                    new LengthOfStringValidator(0, 50), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 50.ToString() });

            // The true flag is the only difference from the e-mail rule on destination 1. It goes
            // with the zero minimum length set on the line above.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress2,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            ValidationManager.SetRuleFor(() => DestinationEmailAddress3,
                    new LengthOfStringValidator(0, 50), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 50.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress3,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            // Destinations 4 and 5 cap the length at 30, while destinations 1 to 3 allow 50.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress4,
                    new LengthOfStringValidator(0, 30), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 30.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress4,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            ValidationManager.SetRuleFor(() => DestinationEmailAddress5,
                    new LengthOfStringValidator(0, 30), "EmailAddressLengthErrorMessage", new List<string> { 0.ToString(), 30.ToString() });

            ValidationManager.SetRuleFor(() => DestinationEmailAddress5,
                new EmailValidator(true), "EmailAddressErrorMessage", new List<string>());

            // The bounds are 0 and UInt16.MaxValue (65535). The message arguments are built from
            // UInt16.MinValue, which is 0, so they match the lower bound given to the validator.
            ValidationManager.SetRuleFor(() => CycleTime,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "CycleTimeErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            // The plain port uses the same 0 to 65535 range as the cycle time, but reports it with
            // its own message key.
            ValidationManager.SetRuleFor(() => Port,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "PortErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });

            // The secured port is validated separately from Port with the same bounds, so each
            // field reports its own error.
            ValidationManager.SetRuleFor(() => SecuredPort,
                new RangeValidator<int>(0, UInt16.MaxValue),
                "SecuredPortErrorMessage", new List<string> { UInt16.MinValue.ToString(), UInt16.MaxValue.ToString() });
        }
        /// <summary>
        /// <see cref="ICfgValue.Value" />
        /// </summary>
        public override string Value
        {
            // This section has no single value to show.
            get
            {
                string strValue = string.Empty;
                // Calling ToString with a format provider on a string returns that same string.
                // The result is therefore always the empty string, whatever the culture.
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
                // The SMTP section has no unit, so the unit is always empty.
                return string.Empty;
            }
        }

        /// <summary>
        /// <see cref="ICfgValue.ToFormattedString(string, IFormatProvider)" />
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored, so every call returns the empty Value.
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
            // As in the SMTP class, the SNMP section has no single value of its own.
            get
            {
                string strValue = string.Empty;
                // Calling string.ToString(IFormatProvider) returns the string unchanged, so Value
                // is always empty.
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// <see cref="ICfgValue.ToFormattedString(string, IFormatProvider)" />
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Neither argument is used, so the result is always the empty Value.
            return Value;
        }

        /// <summary>
        /// <see cref="ICfgValue.DefaultUnit" />
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                // The SNMP section has no unit, so the unit is always empty.
                return string.Empty;
            }
        }

        /// <summary>
        /// Registers one IP-address rule for each of the five address fields, and every one uses
        /// the same message key. The trap enable flags and IsSNMPAvailable are booleans and get no
        /// rules.
        /// </summary>
        public override void InitializeValidation()
        {
            // Calls the base first so that its rules are set before the address rules below are
            // added.
            base.InitializeValidation();

            /*Validation fields initialization*/

            ValidationManager.SetRuleFor(() => IPAddress,
                  new IPValidator(),
                  "ValidationFieldIPAddress", new List<string>());

            // The subnet mask is checked with the same IPValidator as the addresses, so it has to
            // pass the same format test as an IP address.
            ValidationManager.SetRuleFor(() => SubnetMask,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());

            // The default gateway gets the same rule and message key as the IP address.
            ValidationManager.SetRuleFor(() => DefaultGateWay,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());

            // The DNS server address is checked with the same rule as the other addresses.
            ValidationManager.SetRuleFor(() => DNSServer,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());

            // The trap destination is checked as an IP address, with no other rule on it.
            ValidationManager.SetRuleFor(() => TrapDestination,
                new IPValidator(),
                "ValidationFieldIPAddress", new List<string>());
        }
    }

}
