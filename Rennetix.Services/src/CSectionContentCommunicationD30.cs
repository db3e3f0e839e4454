/*
 * Extends the B30 communication section with serializable Timeout, Retry and TurnAboutDelay
 * settings and adds range checks for them. InitializeValidation runs the base setup first and then
 * swaps in its own slave-address bound, so the order of its calls matters.
 */
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentCommunicationD30 : CSectionContentCommunicationB30
    {
        #region <Constructor>

        public CSectionContentCommunicationD30() : base()
        {
        } 

        #endregion

        [DataMember]
        public int Timeout
        { get; set; }

        [DataMember]
        public int Retry
        { get; set; }

        [DataMember]
        public int TurnAboutDelay
        {
            get;
            set;
        }


        /// <summary>
        /// Each rule pairs a range validator with a message key and the two bounds as strings. For
        /// example, Retry accepts 0 through 255, and 256 fails.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // This comes after the base call, so it clears any rule the base registered for
            // CommunicationSlaveAddress before the 2–246 range below is set.
            ValidationManager.UnsetRuleFor<byte>(() => CommunicationSlaveAddress);

            ValidationManager.SetRuleFor<byte>(() => CommunicationSlaveAddress, new RangeValidator<byte>(2, 246), "SlaveAddressErrorMessage", new List<string>() { ((byte)2).ToString(), ((byte)246).ToString() });
            ValidationManager.SetRuleFor<int>(() => Timeout, new RangeValidator<int>(0, 65535), "TimeOutErrorMessage", new List<string>() { ((int)0).ToString(), ((int)65535).ToString() });
            ValidationManager.SetRuleFor<int>(() => Retry, new RangeValidator<int>(0, 255), "RetryErrorMessage", new List<string>() { ((int)0).ToString(), ((int)255).ToString() });
            ValidationManager.SetRuleFor<int>(() => TurnAboutDelay, new RangeValidator<int>(0, 65535), "TurnAboutDelayErrorMessage", new List<string>() { ((int)0).ToString(), ((int)65535).ToString() });
        }
    }
} 
