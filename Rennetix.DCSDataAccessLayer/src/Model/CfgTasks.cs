/*
 * Holds an ordered list of tasks written as repeated CfgTask elements. Copy clones each task, so
 * edits to the copy's list or tasks leave the original untouched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.DCSDataAccessLayer.Model
{
    [DataContract(Name = "CfgTasks")]
    public class CfgTasks : ICopiable<CfgTasks>
    {
        [DataMember(Name = "CfgTask")]
        [XmlElement(ElementName = "CfgTask")]
        public List<CfgTask> Tasks { get; set; }

        public CfgTasks()
        {
            Tasks = new List<CfgTask>();
        }

        public CfgTasks Copy()
        {
            CfgTasks endDefinition = new CfgTasks();
            endDefinition.Tasks = this.Tasks.Select(s => s.Copy()).ToList();

            return endDefinition;
        }
    }

}
