/*
 * Describes a measurement point read from a device: real-time and historical polling intervals,
 * which treatment applies, device, service and profile identifiers, a unit multiplier, an index, a
 * load and attribute flags. It is a data contract deriving from ValueProvider, so only properties
 * marked DataMember are serialized. A new point starts as Historical with multiplier 1, index 1
 * and no attributes. Subclasses call the protected copy constructor to duplicate these shared
 * fields before copying their own.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class MeasuringPointRas : ValueProvider
    {
        /// <summary>
        /// These are readonly instance fields, not constants, and carry no DataMember, so they are
        /// not serialized; the parameterless constructor copies them into UnitMultiplier and Index.
        /// </summary>
        public readonly int DefaultUnitMultiplier = 1;
        public readonly int DefaultIndex = 1;

        public MeasuringPointRas() 
        {
            TreatBehavior = TreatBehavior.Historical;
            UnitMultiplier = DefaultUnitMultiplier;
            Index = DefaultIndex;
            Attributes = MeasuringPointsAttributes.None;
        }

        /// <summary>
        /// Copies every property declared in this class one by one; being protected, it is
        /// reachable only from subclasses, which chain to it from their own copy constructors.
        /// </summary>
        protected MeasuringPointRas(MeasuringPointRas model)
        {
            PoolingRealTime = model.PoolingRealTime;
            PoolingHistoricalTime = model.PoolingHistoricalTime;
            TreatBehavior = model.TreatBehavior;
            IdDevice = model.IdDevice;
            Service = model.Service;
            ServiceFullName = model.ServiceFullName;
            IdService = model.IdService;
            IdProfil = model.IdProfil;
            UnitMultiplier = model.UnitMultiplier;
            Index = model.Index;
            Load = model.Load;
            Attributes = model.Attributes;
        }

        [DataMember]
        public TimeSpan PoolingRealTime { get; set; }

        [DataMember]
        public TimeSpan PoolingHistoricalTime { get; set; }

        [DataMember]
        public TreatBehavior TreatBehavior { get; set; }

        [DataMember]
        public string IdDevice { get; set; }

        [DataMember]
        public string Service { get; set; }

        [DataMember]
        public string ServiceFullName { get; set; }

        [DataMember]
        public int? IdService { get; set; }

        [DataMember]
        public string IdProfil { get; set; }

        /// <summary>
        /// A double, although its default comes from the int field DefaultUnitMultiplier, so 1 is
        /// stored as 1.0.
        /// </summary>
        [DataMember]
        public double UnitMultiplier { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public int Load { get; set; }

        [DataMember]
        public MeasuringPointsAttributes Attributes { get; set; }


        /// <summary>
        /// Values follow the default enum numbering: None is 0, IsLoadSpecific is 1 and IsIndexed
        /// is 2, so setting both flags gives 3.
        /// </summary>
        [Flags]
        public enum MeasuringPointsAttributes
        {
            None,
            IsLoadSpecific,
            IsIndexed
        }

    }
}
