/*
 * Pairs a job with the trigger that fires it. Copying clones both through their own Copy methods.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  public class Scheduler : BaseModel
  {
    #region Constructor
    public Scheduler()
    {
    }

    public Scheduler(Scheduler model)
      : base(model)
    {
      // A new Scheduler leaves Job and Trigger null, so both must be set before copying.
      Job = model.Job.Copy() as Job;
      Trigger = model.Trigger.Copy() as Trigger;
    }
    #endregion

    #region Properties
    [DataMember]
    public Job Job { get; set; }

    [DataMember]
    public Trigger Trigger { get; set; }
    #endregion

    #region Public methods

    public override object Copy()
    {
      return new Scheduler(this);
    }

    public override string ToString()
    {
      // A null Job or Trigger formats as empty brackets.
      return String.Format("Job=[{0}]::Trigger=[{1}]", Job, Trigger);
    }
    #endregion
  }
}
