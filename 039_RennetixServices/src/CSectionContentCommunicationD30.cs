/*
 * Extends the serial settings with Timeout, Retry and TurnAboutDelay values. Its empty constructor
 * still gets the inherited option lists, because the base constructor runs first.
 * InitializeValidation swaps the inherited 1–247 slave-address rule for a narrower 2–246 one and
 * adds range rules for the three new values.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentCommunicationD30 : CSectionContentCommunicationB30
    {
        #region Members

        private int m_Timeout;
        private int m_Retry;
        private int m_TurnAboutDelay;
        #endregion

        #region Properties

		[DataMember]
        public int Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }

		[DataMember]
        public int Retry
        {
            get { return m_Retry; }
            set { m_Retry = value; }
        }

		[DataMember]
        public int TurnAboutDelay
        {
            get { return m_TurnAboutDelay; }
            set { m_TurnAboutDelay = value; }
        }

        #endregion

        #region Constructors

        public CSectionContentCommunicationD30()
        {
        }

        #endregion


        #region ICfgSectionNode Members

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Removes the 1–247 rule that the base call just registered, so the 2–246 rule set
            // next is the one held for this property. This must follow base.InitializeValidation,
            // or there would be nothing yet to remove.
            ValidationManager.UnsetRuleFor(() => CommunicationSlaveAddress);
            ValidationManager.SetRuleFor(() => CommunicationSlaveAddress,
                                         new RangeValidator<Byte>(2, 246),
										 "SlaveAddressErrorMessage",
										 new List<String> { 2.ToString(), 246.ToString() });

            // Timeout and TurnAboutDelay are bounded by 0 and 65535, the range of an unsigned
            // 16-bit value, and Retry is bounded by 0 and 255.
            ValidationManager.SetRuleFor(() => Timeout,
                                         new RangeValidator<Int32>(0, 65535),
                                         "TimeOutErrorMessage",
                                         new List<String> { 0.ToString(), 65535.ToString() });

            ValidationManager.SetRuleFor(() => Retry,
                                         new RangeValidator<Int32>(0, 255),
                                         "RetryErrorMessage",
                                         new List<String> { 0.ToString(), 255.ToString() });


            ValidationManager.SetRuleFor(() => TurnAboutDelay,
                                         new RangeValidator<Int32>(0, 65535),
                                         "TurnAboutDelayErrorMessage",
                                         new List<String> { 0.ToString(), 65535.ToString() });
        }

        #endregion
    }
}
