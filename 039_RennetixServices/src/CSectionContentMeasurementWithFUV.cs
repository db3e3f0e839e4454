/*
 * A serializable measurement-section settings object that extends CSectionContentMeasurement with
 * four chosen settings and four lists of the options offered for them. It also overrides two of
 * the base class's option-list builders. Each builder replaces its list with a new one of
 * EnumValue entries. Each entry pairs a numeric code with a string id made from a prefix constant
 * and an enum member name. The constructor fills the four lists this class adds, so a new instance
 * carries its choices without further calls. The two overridden lists are filled only when
 * something else calls them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Only members marked DataMember take part in data-contract serialization. The option lists
    /// are serialized alongside the selected values, so one payload carries both a choice and the
    /// set it may come from.
    /// </summary>
    [DataContract]
    public class CSectionContentMeasurementWithFUV : CSectionContentMeasurement
    {
        /// <summary>
        /// The base constructor runs before this body. Because the four methods called here are
        /// virtual, a subclass override runs before that subclass's own constructor body and cannot
        /// rely on fields the subclass sets there. Under DataContractSerializer, objects are
        /// created without running constructors, so deserialized lists hold only what the payload
        /// carried.
        /// </summary>
        public CSectionContentMeasurementWithFUV()
        {
            AssignAvailableMaxAvgFIntegrationPeriod();
            AssignAvailableMaxAvgUVIntegrationPeriod();
            AssignAvailableMemorySynchronizationPeriod();
            AssignAvailableSynchronizationTop();
        }
        [DataMember]
        public IntegrationPeriod AvgMaxF { get; set; }        
        [DataMember]
        public IntegrationPeriod AvgMaxUV { get; set; }        
        [DataMember]
        public IntegrationTop MeanPowerSynchronizationSignal { get; set; }
        [DataMember]
        public IntegrationPeriod SynchronizationPeriodP10 { get; set; }

        /// <summary>
        /// These stay null until their Assign method runs; the constructor runs all four.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableMaxAvgFIntegrationPeriods { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableMaxAvgUVIntegrationPeriods { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableSynchronizationTops { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableSynchronizationPeriodP10 { get; set; }
        /// <summary>
        /// Builds nine options with codes 0, 1 and then 4 through 10; codes 2 and 3 are not
        /// offered. This is the only list here that includes TwoSeconds, under code 0. Assigning a
        /// new list, rather than clearing the old one, means repeated calls never duplicate
        /// entries, and any earlier reference to the old list no longer sees changes.
        /// </summary>
        public override void AssignAvailableMaxAvgCurrentIntegrationPeriod()
        {
            AvailableMaxAvgCurrentIntegrationPeriod = new List<EnumValue>();
            // For example, this entry's string id is IntegrationPeriodStr followed by
            // "TenSeconds", because an enum's ToString on a named member returns that member's
            // name.
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 0, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }                
        /// <summary>
        /// Builds eight options: the same codes and names as the current-integration list, minus
        /// the code 0 TwoSeconds entry.
        /// </summary>
        public override void AssignAvailableMaxAvgPQSIntegrationPeriod()
        {
            AvailableMaxAvgPQSIntegrationPeriod = new List<EnumValue>();
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }        
        /// <summary>
        /// Fills the F list with the same eight code/name pairs as the PQS list, from code 1
        /// (TenSeconds) to code 10 (SixtyMinutes). Changing one of these lists does not change the
        /// others, because each builds its own entries.
        /// </summary>
        public virtual void AssignAvailableMaxAvgFIntegrationPeriod()
        {
            AvailableMaxAvgFIntegrationPeriods = new List<EnumValue>();
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString() });
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgFIntegrationPeriods.Add(new EnumValue { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }
        /// <summary>
        /// Fills the UV list with the same eight code/name pairs as the F list. It is built
        /// separately, so the two lists never share entry objects.
        /// </summary>
        public virtual void AssignAvailableMaxAvgUVIntegrationPeriod()
        {
            AvailableMaxAvgUVIntegrationPeriods = new List<EnumValue>();
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 1, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenSeconds.ToString() });
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgUVIntegrationPeriods.Add(new EnumValue { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }        
        /// <summary>
        /// Builds the two synchronization-source options, code 0 for Internal and code 1 for
        /// External. Their string ids use the IntegrationTopStr prefix rather than
        /// IntegrationPeriodStr.
        /// </summary>
        public virtual void AssignAvailableSynchronizationTop()
        {
            AvailableSynchronizationTops = new List<EnumValue>();
            AvailableSynchronizationTops.Add(new EnumValue { Value = 0, EnumStringId = IntegrationTopStr + IntegrationTop.Internal.ToString() });
            AvailableSynchronizationTops.Add(new EnumValue { Value = 1, EnumStringId = IntegrationTopStr + IntegrationTop.External.ToString() });
        }
        /// <summary>
        /// Fills AvailableSynchronizationPeriodP10, despite the method's different name. It offers
        /// six options with codes 4 through 9, FiveMinutes to ThirtyMinutes, so TenSeconds and
        /// SixtyMinutes are not available here.
        /// </summary>
        public virtual void AssignAvailableMemorySynchronizationPeriod()
        {
            AvailableSynchronizationPeriodP10 = new List<EnumValue>();
            AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 5, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableSynchronizationPeriodP10.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
        }
    }






}
