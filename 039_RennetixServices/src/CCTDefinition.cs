/*
 * Describes one current-transformer entry as a data contract, with the list of voltage
 * associations a user may pick from. That list depends on the network type. The constructor and
 * the NetworkType setter both call AssignAvailableVoltageAssociation, which rebuilds the list from
 * scratch. Validation is separate state: ValidationManager is not a data member and stays unset
 * until InitializeValidation adds a range rule on CurrentRating.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CCTDefinition
    {
        #region Private Members
        /// <summary>
        /// Backing field for NetworkType, so the setter can rebuild the available list after
        /// storing the value.
        /// </summary>
        NetworkB30Type networkType;
        #endregion

        #region Protected Members

        /// <summary>
        /// Joined with a VoltageAssociation member name to form a string id, e.g. this prefix plus
        /// LineV2 gives VoltageAssociation_LineV2.
        /// </summary>
        protected const string VoltageAssociationStr = "VoltageAssociation_";
        
        #endregion

        #region Constructor

        public CCTDefinition()
        {
            ValidationManager validationManager = new ValidationManager();
            // The field is still unassigned here, so the list is built for the enum's default
            // value; if that value matches no case, the list starts empty.
            AssignAvailableVoltageAssociation(networkType);
        }
        #endregion

        #region Functions
        /// <summary>
        /// Each call replaces the list instead of appending, so no entries from the previous
        /// network type remain. The Value of an association is the same for every network (LineV1
        /// 0, LineV2 1, LineV3 2, LineVn 3, LineVUndefined 4), so a stored number keeps its meaning
        /// after a network change.
        /// </summary>
        public void AssignAvailableVoltageAssociation(NetworkB30Type network)
        {
            AvailableVoltageAssociated = new List<EnumValue>();
            
            // A network value outside these five cases leaves the list empty. TwoPN, for example,
            // yields 0, 1, 3 and 4, skipping 2, while ThreePN yields all five.
            switch (network)
            {
                case NetworkB30Type.OnePN:
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 0, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV1.ToString() });                    
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 4, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;
                case NetworkB30Type.TwoP:
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 0, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV1.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 1, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV2.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 4, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;
                case NetworkB30Type.TwoPN:
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 0, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV1.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 1, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV2.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 3, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVn.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 4, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;
                case NetworkB30Type.ThreeP:
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 0, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV1.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 1, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV2.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 2, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV3.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 4, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;
                case NetworkB30Type.ThreePN:
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 0, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV1.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 1, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV2.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 2, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineV3.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 3, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVn.ToString() });
                    AvailableVoltageAssociated.Add(new EnumValue { Value = 4, EnumStringId = VoltageAssociationStr + VoltageAssociation.LineVUndefined.ToString() });
                    break;
            }
        }
        #endregion

        #region ViewModel Related Properties
     
        /// <summary>
        /// Not a data member, so it is not serialized.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// Each call creates a new manager and drops any rules set before. The bounds appear both
        /// in the validator and as message arguments, so changing the range means changing both.
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
            ValidationManager.SetRuleFor(() => CurrentRating, new RangeValidator<int>(5, 10000), "DirisB30CurrentRatingErrorMessage", new List<string>() { 5.ToString() , 10000.ToString() });
        }
        #endregion

        [DataMember]
        public int CTNumber { get; set; }

        [DataMember]
        public int CurrentRating { get; set; }

        [DataMember]
        public CTDirection Direction { get; set; }

        [DataMember]
        public VoltageAssociation VoltageAssociated { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableVoltageAssociated { get; set; }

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
        /// With no explicit Order, the data contract serializer reads members alphabetically. This
        /// setter therefore runs after AvailableVoltageAssociated is read and replaces that list
        /// with a rebuilt one.
        /// </summary>
        [DataMember]
        public NetworkB30Type NetworkType
        {
            get { return networkType; }
            set
            {
                networkType = value;
                AssignAvailableVoltageAssociation(value);
            }
        }
    }


}
