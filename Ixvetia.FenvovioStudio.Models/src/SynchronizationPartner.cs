/*
 * Serializable synchronization partner with a partner type, an operation and contact or host
 * addresses. HostRoot defaults to a public constant. Both constructors set the inherited
 * ExternalKey to an empty string, so a copy never carries the model's key.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class SynchronizationPartner : BaseModel
    {
        #region Constants

        public const string DefaultHostRoot = "FenvovioPortal";
        #endregion

        #region Constructor

        /// <summary>
        /// New partners default to the Push operation, type None and the default host root. Prefix,
        /// PhoneNumber, VPNAddress and HostAddress stay null.
        /// </summary>
        public SynchronizationPartner()
        {
            Operation = SynchronizationOperationType.Push;
            PartnerType = SynchronizationPartnerType.None;
            ExternalKey = String.Empty;
            HostRoot = DefaultHostRoot;
        }

        public SynchronizationPartner(SynchronizationPartner model)
            : base(model)
        {
            PartnerType = model.PartnerType;
            Prefix = model.Prefix;
            Operation = model.Operation;
            PhoneNumber = model.PhoneNumber;
            VPNAddress = model.VPNAddress;
            HostAddress = model.HostAddress;
            HostRoot = model.HostRoot;

            // Runs after base(model), so it overwrites any ExternalKey the base copy brought
            // across.
            ExternalKey = String.Empty;
        }

        #endregion

        #region DataMember

        [DataMember]
        public SynchronizationPartnerType PartnerType { get; set; }

        [DataMember]
        public string Prefix { get; set; }

        [DataMember]
        public SynchronizationOperationType Operation { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string VPNAddress { get; set; }

        [DataMember]
        public string HostAddress { get; set; }

        [DataMember]
        public string HostRoot { get; set; }

        #endregion

        #region IModel members

        public override object Copy()
        {
            return new SynchronizationPartner(this);
        }

        #endregion
    }
}
