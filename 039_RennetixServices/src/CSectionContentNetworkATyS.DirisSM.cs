/*
 * Defines a variant of the network section that keeps the base class's settings and choice lists
 * and adds five serialized status values: a genset relay state and four yes/no flags. Its one
 * behavioural change is a narrower list of allowed network types. The base constructor calls
 * AssignAvailableNetworkType virtually, so a new instance of this class starts with the five-entry
 * list rather than the nine-entry one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// SectionContentNetwork management class
    /// </summary>
    [DataContract()]
    public class CSectionContentNetworkATySM : CSectionContentNetworkATyS
    {
        #region Members
        protected const string SwitchPhaseRotationAtysMStr = "SwitchPhaseRotationATySM_";
        private RelayState gensetState;
        private YesNoStatus loadShedding;
        private YesNoStatus returnToZero;
        private YesNoStatus secondTrip;
        private YesNoStatus autoForced;
        #endregion

        #region Constructors
        public CSectionContentNetworkATySM()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each DataMember property here joins the base class's serialized members; the five values
        /// are stored as given, with no range or consistency checks.
        /// </summary>
        [DataMember]
        public RelayState GensetState
        {
            get { return gensetState; }
            set { this.gensetState = value; }
        }
        [DataMember]
        public YesNoStatus LoadShedding
        {
            get { return loadShedding; }
            set { this.loadShedding = value; }
        }
        [DataMember]
        public YesNoStatus ReturnToZero
        {
            get { return returnToZero; }
            set { this.returnToZero = value; }
        }
        [DataMember]
        public YesNoStatus SecondTrip
        {
            get { return secondTrip; }
            set { this.secondTrip = value; }
        }
        [DataMember]
        public YesNoStatus AutoForced
        {
            get { return autoForced; }
            set { this.autoForced = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the base list with five of its nine network types, dropping TwoNBL, TwoBL,
        /// ThreeBL and FourBL. Because the base constructor makes this call, the override runs
        /// before this class's own constructor body.
        /// </summary>
        public override void AssignAvailableNetworkType()
        {
            // Entries keep the base list's relative order, and each string id is the shared prefix
            // plus the enum name, e.g. "NetworkType_FourOneNBL".
            AvailableNetworkType = new List<EnumValue>
            {
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.OneBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.OneBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.ThreeNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.ThreeNBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.FourNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.FourNBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.FourOneNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.FourOneNBL.ToString()},
                new EnumValue {Value = (int)Rennetix.Services.NetworkType.FourTwoNBL, EnumStringId = NetworkTypeStr + Rennetix.Services.NetworkType.FourTwoNBL.ToString()},
            };
        }
        #endregion
    }
}
