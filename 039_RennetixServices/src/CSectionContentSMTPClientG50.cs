/*
 * Holds one configuration section of mail-client settings as a data contract: server address,
 * plain and secured ports, security and authentication switches, credentials, one sender address,
 * five recipient addresses, language, criticality threshold, cycle time and a test-mail flag.
 * After construction, InitializeValidation binds each checked property to a validator through
 * ValidationManager. Value, DefaultUnit and ToFormattedString all yield an empty string, so the
 * section exposes no single displayable value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Rennetix.Services.Setup;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Only members marked DataMember take part in DataContract serialization, and every property
    /// here carries that mark.
    /// </summary>
    [DataContract]
    public class CSectionContentSMTPClientG50 : CCfgSectionContentBase, ICfgSectionContentSMTPClient
    {
        #region [Constructeurs]

        public CSectionContentSMTPClientG50()
        {
            // The list starts empty so callers can add languages without a null check.
            // DataContract deserialization does not run this constructor, so if the member is
            // absent from the data, the property stays null.
            AvailableLanguage = new List<string>();
        }

        #endregion

        #region [Propriétés publiques]

        #region [ICfgSectionSMTPClient]

        [DataMember]
        public DHCP Activation { get; set; }

        [DataMember]
        public string SMTPServerIPAddress { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public int SecuredPort { get; set; }

        [DataMember]
        public DHCP Security { get; set; }

        [DataMember]
        public DHCP Authentication { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string SourceEmailAddress { get; set; }

        [DataMember]
        public string DestinationEmailAddress1 { get; set; }

        [DataMember]
        public string DestinationEmailAddress2 { get; set; }

        [DataMember]
        public string DestinationEmailAddress3 { get; set; }

        [DataMember]
        public string DestinationEmailAddress4 { get; set; }

        [DataMember]
        public string DestinationEmailAddress5 { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public CriticalityTHD CriticalityThreshold { get; set; }

        [DataMember]
        public int CycleTime { get; set; }

        [DataMember]
        public bool IsSendTestMail { get; set; }

        #endregion

        [DataMember]
        public List<String> AvailableLanguage { get; set; }

        #endregion

        #region Méthodes
        #region [Méthodes CCfgSectionContentBase]
        /// <summary>
        /// The base rules are set first, then this class adds one or more rules per property.
        /// SourceEmailAddress and each destination address get both a length rule and a format
        /// rule.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Adresse IP
            ValidationManager.SetRuleFor(() => SMTPServerIPAddress, new IPValidator());
            // The string list repeats the validator's bounds next to the message key, so both must
            // change together. For example, raising the maximum to 80 means replacing 60 in the
            // validator and in the list.
            ValidationManager.SetRuleFor(() => UserName, new LengthOfStringValidator(1, 60), "UserNameErrorMessage", new List<String> { 1.ToString(), 60.ToString() });
            ValidationManager.SetRuleFor(() => Password, new LengthOfStringValidator(1, 20), "PasswordErrorMessage", new List<String> { 1.ToString(), 20.ToString() });
            ValidationManager.SetRuleFor(() => SourceEmailAddress, new LengthOfStringValidator(1, 30), "EmailAddressLengthErrorMessage", new List<String> { 1.ToString(), 30.ToString() });
            ValidationManager.SetRuleFor(() => SourceEmailAddress, new EmailValidator());
            // Only the first destination address has a minimum length of 1. Addresses 2 to 5 allow
            // length 0 and pass true to EmailValidator.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress1, new LengthOfStringValidator(1, 50), "EmailAddressLengthErrorMessage", new List<String> { 1.ToString(), 50.ToString() });
            ValidationManager.SetRuleFor(() => DestinationEmailAddress1, new EmailValidator());
            ValidationManager.SetRuleFor(() => DestinationEmailAddress2, new LengthOfStringValidator(0, 50), "EmailAddressLengthErrorMessage", new List<String> { 0.ToString(), 50.ToString() });
            ValidationManager.SetRuleFor(() => DestinationEmailAddress2, new EmailValidator(true));
            ValidationManager.SetRuleFor(() => DestinationEmailAddress3, new LengthOfStringValidator(0, 50), "EmailAddressLengthErrorMessage", new List<String> { 0.ToString(), 50.ToString() });
            ValidationManager.SetRuleFor(() => DestinationEmailAddress3, new EmailValidator(true));
            // Addresses 4 and 5 are capped at 30 characters, while addresses 1 to 3 allow 50.
            ValidationManager.SetRuleFor(() => DestinationEmailAddress4, new LengthOfStringValidator(0, 30), "EmailAddressLengthErrorMessage", new List<String> { 0.ToString(), 30.ToString() });
            ValidationManager.SetRuleFor(() => DestinationEmailAddress4, new EmailValidator(true));
            ValidationManager.SetRuleFor(() => DestinationEmailAddress5, new LengthOfStringValidator(0, 30), "EmailAddressLengthErrorMessage", new List<String> { 0.ToString(), 30.ToString() });
            ValidationManager.SetRuleFor(() => DestinationEmailAddress5, new EmailValidator(true));
            // The bounds 0 and 65535 span the range of an unsigned 16-bit value. The same limits
            // apply to CycleTime, Port and SecuredPort.
            ValidationManager.SetRuleFor(() => CycleTime, new RangeValidator<int>(0, 65535), "CycleTimeErrorMessage", new List<String> { 0.ToString(), 65535.ToString() });
            ValidationManager.SetRuleFor(() => Port, new RangeValidator<int>(0, 65535), "PortErrorMessage", new List<String> { 0.ToString(), 65535.ToString() });
            ValidationManager.SetRuleFor(() => SecuredPort, new RangeValidator<int>(0, 65535), "SecuredPortErrorMessage", new List<String> { 0.ToString(), 65535.ToString() });
        }
        #endregion
        #region [IValue]
        public override string Value
        {
            get
            {
                // Calling ToString on a string returns the same text, so this yields an empty
                // string whatever the culture.
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                // The section has no unit, so the unit string is empty.
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Both format and provider are ignored, so the result is the same empty Value.
            return this.Value;
        }
        #endregion
        #endregion
    }
}
