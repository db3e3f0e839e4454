/*
 * Holds a contract's site, validity date and string ids for a tariff, a fluid and a class
 * descriptor key as a data-contract model; Copy duplicates it through the copy constructor.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class Contract : BaseModel
    {
        public Contract()
        {
        }

        /// <summary>
        /// model must not be null; the five values are strings and a DateTime, so plain assignment
        /// leaves the copy independent of the source.
        /// </summary>
        public Contract(Contract model) : base(model)
        {
            Site = model.Site;
            ContractPeriodValidity = model.ContractPeriodValidity;
            IdTarif = model.IdTarif;
            IdFluid = model.IdFluid;
            ClassDescriptorExternalKey = model.ClassDescriptorExternalKey;
        }

        [DataMember]
        public string IdTarif { get; set; }

        [DataMember]
        public string IdFluid { get; set; }

        [DataMember]
        public string ClassDescriptorExternalKey { get; set; }

        [DataMember]
        public string Site { get; set; }
        [DataMember]
        public DateTime ContractPeriodValidity { get; set; }

        public override object Copy()
        {
            return new Contract(this);
        }
    }
}
