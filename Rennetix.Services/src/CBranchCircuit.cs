/*
 * Holds one branch-circuit channel as a serializable number/value pair and can build a validation
 * manager that limits ChannelValue to 6 to 100.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [DataContract]
    public class CBranchCircuit
    {
        public CBranchCircuit()
        {

        }

        /// <summary>
        /// Channel Number
        /// </summary>
        [DataMember]
        public int ChannelNumber { get; set; }

        /// <summary>
        /// Channel Value
        /// </summary>
        [DataMember]
        public int ChannelValue { get; set; }

        /// <summary>
        /// Stays null until InitializeValidation runs, and each call replaces it with a fresh
        /// manager.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();

            // The bounds also go to the rule as the strings "6" and "100", alongside the string
            // id.
            ValidationManager.SetRuleFor(
                () => ChannelValue,
                new RangeValidator<int>(6, 100),
                "BCMSBreakerSizeRangeValidation",
                new List<String>() { 6.ToString(), 100.ToString() });
        }

    }
}
