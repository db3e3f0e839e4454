/*
 * Holds the serialized settings of one current transformer input and derives, from the network
 * type, the list of voltage associations a user may pick for it. The constructor and every
 * NetworkType assignment call AssignAvailableVoltageAssociation. That method rebuilds
 * AvailableVoltageAssociated as EnumValue entries, each pairing an enum number with a prefixed
 * string key. ValidationManager stays unset until InitializeValidation is called, which then
 * checks CurrentRating. The properties ending in Computed, and IsCTAdapt, are only stored here;
 * nothing in this class writes them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CCTDefinition
    {
        public CCTDefinition()
        {
            // Builds the first option list from the networkType field, which has not been assigned
            // yet and so holds the enum's default value; if that value matches no case in the
            // switch, AvailableVoltageAssociated starts empty.
            AssignAvailableVoltageAssociation(networkType);
        }

        /// <summary>
        /// Prefix of every EnumStringId built below, so LineV1 gives "VoltageAssociation_LineV1";
        /// it is protected so derived classes can build the same keys.
        /// </summary>
        protected const string VoltageAssociationStr = "VoltageAssociation_";
        /// <summary>
        /// Used in place of VoltageAssociation.LineU12.ToString(), so the LineU12 key stays
        /// "VoltageAssociation_LineU12" however that enum member prints.
        /// </summary>
        private const string VoltageAssociationLineU12 = "LineU12";

        /// <summary>
        /// Public, so callers can rebuild the list without changing NetworkType; entries appear in
        /// the order of the Add calls.
        /// </summary>
        public void AssignAvailableVoltageAssociation(NetworkB30Type network)
        {
            // Each call makes a new list, so a reference to the previous list keeps the old
            // entries and does not see the rebuild.
            AvailableVoltageAssociated = new List<EnumValue>();
            // Every handled network lists LineVUndefined last; networks with no case here, such as
            // NotDefined and DC, leave the list empty.
            switch (network)
            {
                // OnePN yields two entries, LineV1 and LineVUndefined.
                case NetworkB30Type.OnePN:
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV1, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV1).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineVUndefined, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;

                // TwoP offers only LineU12 and LineVUndefined, with no LineV entry.
                case NetworkB30Type.TwoP:

                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineU12, EnumStringId = VoltageAssociationStr + VoltageAssociationLineU12 });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineVUndefined, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;

                // TwoPN yields five entries and is the only case offering LineU12 together with
                // LineV1, LineV2 and LineVn.
                case NetworkB30Type.TwoPN:
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV1, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV1).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV2, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV2).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineU12, EnumStringId = VoltageAssociationStr + VoltageAssociationLineU12 });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineVn, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineVn).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineVUndefined, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });

                    break;

                // ThreeP offers LineV1 to LineV3 but no LineVn; ThreePN below adds LineVn before
                // LineVUndefined.
                case NetworkB30Type.ThreeP:
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV1, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV1).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV2, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV2).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV3, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV3).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineVUndefined, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;

                case NetworkB30Type.ThreePN:
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV1, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV1).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV2, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV2).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineV3, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineV3).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineVn, EnumStringId = VoltageAssociationStr + (VoltageAssociation.LineVn).ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue() { Value = (int)VoltageAssociation.LineVUndefined, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;
            }

        }

        /// <summary>
        /// Creates a new ValidationManager, dropping any rules set by an earlier call.
        /// </summary>
        public void InitializeValidation()
        {

            ValidationManager = new Ixvetia.Validation.ValidationManager();
            // The bounds 5 and 10000 go to the validator and also, as the strings "5" and "10000",
            // to the arguments of the message key.
            ValidationManager.SetRuleFor(() => CurrentRating, new Ixvetia.Validation.RangeValidator<int>(5, 10000), "DirisB30CurrentRatingErrorMessage", new List<string>() { (5).ToString(), (10000).ToString() });
        }

        public Ixvetia.Validation.ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public int CTNumber { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public int CurrentRating { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public CTDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets the ModbusParameter
        /// </summary>
        [DataMember]
        public VoltageAssociation VoltageAssociated { get; set; }

        /// <summary>
        /// Serialized, but any later NetworkType assignment replaces it, so a list assigned before
        /// NetworkType does not survive.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableVoltageAssociated { get; set; }

        /// <summary>
        /// This member, the other Computed members and IsCTAdapt are plain stored values; nothing
        /// in this class reads or writes them.
        /// </summary>
        [DataMember]
        public CTUsedComputed ComputedCTUsed { get; set; }

        [DataMember]
        public int CTPrimaryComputed { get; set; }

        [DataMember]
        public CTDirection DirectionComputed { get; set; }

        [DataMember]
        public VoltageAssociation VoltageAssociatedComputed { get; set; }

        [DataMember]
        public bool IsCTAdapt { get; set; }

        /// <summary>
        /// Backing field for NetworkType; the constructor reads it before anything has assigned it.
        /// </summary>
        NetworkB30Type networkType;
        [DataMember]
        public NetworkB30Type NetworkType
        {
            get
            {
                return networkType;
            }
            set
            {
                networkType = value;
                // Runs after the field is stored and on every assignment, even of the same value,
                // so the list always matches the current network.
                AssignAvailableVoltageAssociation(value);
            }
        }
    }
}
