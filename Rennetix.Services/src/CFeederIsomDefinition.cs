/*
 * Extends the load definition with a feeder-or-load mode and the list of choices offered for it.
 * The constructor fills that list once, after the base constructor has run.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CFeederIsomDefinition : CLoadDefinition
    {
        protected const string FeederLoadModeStr = "FeederLoadMode_";

        public CFeederIsomDefinition()
            : base()
        {
            InitializeFeederLoadModes();
        }

        [DataMember]
        public FeederLoadMode FLMode
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableFeederLoadModes
        {
            get;
            set;
        }

        protected void InitializeFeederLoadModes()
        {
            AvailableFeederLoadModes = new List<EnumValue>();
            // Each entry pairs a number with a text key made of the prefix and the enum name, so
            // value 0 gets the key FeederLoadMode_Feeder.
            AvailableFeederLoadModes.Add(new EnumValue { Value = 0, EnumStringId = FeederLoadModeStr + FeederLoadMode.Feeder.ToString() });
            AvailableFeederLoadModes.Add(new EnumValue { Value = 1, EnumStringId = FeederLoadModeStr + FeederLoadMode.Load.ToString() });
        }
    }
}
