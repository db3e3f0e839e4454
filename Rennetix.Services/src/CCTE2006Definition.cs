/*
 * Extends the CT definition with a flag and two integer settings. Its constructor builds a new
 * ValidationManager holding range rules for CurrentRating, SpiresNumber and RL, each accepting 5
 * to 10000.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CCTE2006Definition : CCTDefinition
    {
        public CCTE2006Definition()
            : base()
        {
            // Any manager assigned before this line is replaced, so only the three rules added
            // below are registered on it.
            ValidationManager = new ValidationManager();

            ValidationManager.SetRuleFor(() => CurrentRating, new RangeValidator<int>(5, 10000),
                                           "DirisB30CurrentRatingErrorMessage",
                                            new List<string>{5.ToString(), 
                                            10000.ToString()});

            // The bounds are also passed as text for the message, and SpiresNumber and RL share
            // one message key.
            ValidationManager.SetRuleFor(() => SpiresNumber, new RangeValidator<int>(5, 10000),
                                           "DirisB30NominalCurrentErrorMessage",
                                            new List<string> { 5.ToString(), 
                                            10000.ToString() });

            ValidationManager.SetRuleFor(() => RL, new RangeValidator<int>(5, 10000),
                                           "DirisB30NominalCurrentErrorMessage",
                                            new List<string> { 5.ToString(), 
                                            10000.ToString() });
        }

        [DataMember]
        public bool IsRennetix
        {
            get;
            set;
        }

        [DataMember]
        public int SpiresNumber
        {
            get;
            set;
        }

        [DataMember]
        public int RL
        {
            get;
            set;
        }
    }
}
