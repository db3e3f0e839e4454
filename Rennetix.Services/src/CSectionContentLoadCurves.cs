using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that allows to define a load measure.
    /// </summary>
    [DataContract]
    public class CLoadCurve
    {

        #region Construction
        /// <summary>
        /// This describes one load. Each flag selects one quantity to log for that load, and the
        /// flags are independent of each other.
        /// </summary>
        public CLoadCurve() { }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the load.
        ///</summary>
        [DataMember]
        public string LoadName { get; set; }


        /// <summary>
        /// Gets or sets whether the load is used
        ///</summary>
        [DataMember]
        public bool IsLoadUsed { get; set; }

        /// <summary>
        /// The positive and negative kW flags are separate members, so both directions can be
        /// selected together.
        /// </summary>
        [DataMember]
        public bool IsKWPositive { get; set; }

        [DataMember]
        public bool IsKWNegative { get; set; }

        [DataMember]
        public bool IsKVarPositive { get; set; }

        [DataMember]
        public bool IsKVarNegative { get; set; }

        [DataMember]
        public bool IsKVA { get; set; }

        /// <summary>
        /// Gets or sets the load number
        ///</summary>
        [DataMember]
        public int LoadNumber { get; set; }

        #endregion
    }



}
