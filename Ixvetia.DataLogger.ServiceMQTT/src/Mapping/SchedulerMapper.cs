/*
 * Converts a scheduler's job and trigger into model objects. Map casts both to dynamic, so the
 * runtime types choose which MapJob and MapTrigger overload runs. Job ids are built by
 * IdentifierOf, and the trigger is named after the job's Name.
 */
using Ixvetia.EnergyServer.Framework;

namespace Ixvetia.DataLogger.ServiceMQTT.Mapping
{
    using Ixvetia.DataLogger.ServiceMQTT.Model;
    using Model = Ixvetia.EnergyServer.Model;

    internal class SchedulerMapper : IMapToNew<Scheduler, Model.Scheduler>, IMapToExisting<Scheduler, Model.Scheduler>
    {
        public Model.Scheduler Map(Scheduler source)
        {
            Model.Scheduler target = null;
            if (source != null)
            {
                target = new Model.Scheduler();
                Map(source, target);
            }

            return target;
        }

        public void Map(Scheduler source, Model.Scheduler target)
        {
            // An AlarmReportJob becomes a JobAlarmReport and a DataPublicationJob becomes a
            // publication job. Any other Job type reaches the Job overload and yields null.
            target.Job = MapJob((dynamic)source.Job);
            // Only CronTrigger has an overload, so any trigger that is not a CronTrigger finds no
            // match and the call fails at run time.
            target.Trigger = MapTrigger((dynamic)source.Trigger, source.Job.Name);
        }

        /// <summary>
        /// For example, a DataPublicationJob whose DataPublication is Index gives
        /// "JobRemoteServerPublicationDataType_Index". Every other job gives "JobAlarmReport", so
        /// all alarm report jobs share one id.
        /// </summary>
        public string IdentifierOf(Job job)
        {
            return (job is DataPublicationJob) ? string.Format("{0}_{1}", typeof(Model.JobRemoteServerPublicationDataType).Name, (job as DataPublicationJob).DataPublication) : typeof(Model.JobAlarmReport).Name;
        }

        private Model.Job MapJob(Job job)
        {
            return null;
        }

        private Model.Job MapJob(AlarmReportJob job)
        {
            Model.Job target = new Model.JobAlarmReport
            {
                Id = IdentifierOf(job),
                Recipients = job.Recipients
            };
            return target;
        }

        private Model.Job MapJob(DataPublicationJob job)
        {
            Model.Job target = new Model.JobRemoteServerPublicationDataType
            {
                Id = IdentifierOf(job),
                DataAggregation = job.DataAggregation == DataAggregationType.OneFile ? Model.DataAggregationType.OneFile : Model.DataAggregationType.OneFilePerEquipement,
                DataPublication = Map(job.DataPublication)
            };
            return target;
        }

        private Model.Trigger MapTrigger(CronTrigger trigger, string name) 
        {
            Model.Trigger target =  new Model.TriggerCron
            {
                Name = name,
                IsActive = trigger.IsActive,
                Expression = trigger.Expression
            };
            return target;
        }

        private Model.DataPublicationType Map(DataPublicationType source)
        {
            // Any publication kind not listed here, including ones added later, maps to Measure.
            var target = source == DataPublicationType.Alarm ? Model.DataPublicationType.Alarm
                       : source == DataPublicationType.Index ? Model.DataPublicationType.Index
                       : source == DataPublicationType.LoadCurve ? Model.DataPublicationType.LoadCurve
                       : source == DataPublicationType.State ? Model.DataPublicationType.State
                       : Model.DataPublicationType.Measure;
            return target;
        }
    }
}
