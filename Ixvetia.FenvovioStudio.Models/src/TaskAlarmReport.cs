/*
 * Models an alarm report task that holds a list of recipients. Copying creates a new task with a
 * new Id and copies each recipient through its own Copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class TaskAlarmReport : Task
    {
        #region Constructor
        public TaskAlarmReport()
            : base()
        {
            Recipients = new List<Recipient>();
        }

        public TaskAlarmReport(TaskAlarmReport model) : base(model)
        {
            // Each recipient is copied through its own Copy. OfType drops any result that is null
            // or not a Recipient, so the copy can hold fewer entries than the source.
            Recipients = model.Recipients.Select(item => item.Copy()).OfType<Recipient>().ToList();
        }
        #endregion

        #region proprietes

        [DataMember]
        public List<Recipient> Recipients { get; set; }

        #endregion

        public override object Copy()
        {
            return new TaskAlarmReport(this);
        }
    }
}
