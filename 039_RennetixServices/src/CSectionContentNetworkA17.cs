/*
 * Describes a network settings section for a device that records voltage transformer data and
 * offers four network types. The constructor runs the base constructor and then calls
 * AssignAvailableNetworks, so AvailableNetworks holds this type's four-entry list once
 * construction ends. The three voltage transformer values are plain serialized fields with no
 * checks of their own.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA17 : CSectionContentNetwork
    {
        public CSectionContentNetworkA17()
            : base()
        {
            AssignAvailableNetworks();
        }

        #region Members

        /// <summary>
        /// Backing fields for the data-contract properties below; the setters store any value they
        /// are given without range checks.
        /// </summary>
        VTPresent voltageTransformerPresent;
        VTSecondary voltageTransformerSecondary;
        Int32 voltageTransformerPrimary;

        [DataMember]
        public VTPresent VoltageTransformerPresent
        {
            get { return voltageTransformerPresent; }
            set { voltageTransformerPresent = value; }
        }

        [DataMember]
        public VTSecondary VoltageTransformerSecondary
        {
            get { return voltageTransformerSecondary; }
            set { voltageTransformerSecondary = value; }
        }

        [DataMember]
        public Int32 VoltageTransformerPrimary
        {
            get { return voltageTransformerPrimary; }
            set { voltageTransformerPrimary = value; }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Builds a new list on each call and replaces AvailableNetworks with it. Each entry pairs
        /// the enum's integer value with an id made of the NWType prefix followed by the member
        /// name, so ThreeBL yields NWType then "ThreeBL".
        /// </summary>
        public override void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>
            {
                        new EnumValue
                            {
                                Value = (int)NetworkType.ThreeBL,
                                EnumStringId = NWType + NetworkType.ThreeBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.ThreeNBL,
                                EnumStringId = NWType + NetworkType.ThreeNBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.FourBL,
                                EnumStringId = NWType + NetworkType.FourBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.FourNBL,
                                EnumStringId = NWType + NetworkType.FourNBL
                            }
                    };
        }

        #endregion
    }
}
