/*
 * Base for Server It configurations that carry a list of elements, each naming a Server It
 * reference. Update copies unit multipliers between matching elements. GroupActions folds several
 * scheduled actions into this one by absorbing their first elements. GetListOfSubActions and
 * ToString expose the references and the contents of the list.
 */
using Rennetix.DCSClient;
using Rennetix.ScheduleWCFSidesItf;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Rennetix.Services;
using Rennetix.ConcentratorWCFSvc;

namespace Rennetix.ServerItExchange
{
    public abstract class ActionConfigServiceServerItBase : ActionConfigServerItBase
    {
        public abstract IServerItConfElt CreateServerItConfElt();

        /// <summary>
        /// Starts empty from the constructor; GroupActions and AddServerItCfgElt append to it.
        /// </summary>
        public List<IServerItConfElt> ConfEltList { get; set; }

        public ActionConfigServiceServerItBase()
        {
            ConfEltList = new List<IServerItConfElt>();
        }

        public override bool Update(ActionConfig ac)
        {
            bool b = false;

            //update the common behavior
            b = base.Update(ac);

            //call the child behavior
            if (b == true)
            {
                // Multipliers are copied only after the common update succeeds and only when the
                // other config belongs to this family. Elements are matched by ServerITReference;
                // elements without a match keep their multiplier, and elements found only in ac
                // are not added.
                ActionConfigServiceServerItBase acS = ac as ActionConfigServiceServerItBase;
                if (acS != null)
                {
                    //set each capture from the action2 to action1
                    foreach (IServerItConfElt capture in ConfEltList)
                    {
                        IServerItConfElt otherCapture = acS.ConfEltList.FirstOrDefault(item => capture.ServerITReference == item.ServerITReference);
                        if (otherCapture != null)
                        {
                            capture.UnitMultiplier = otherCapture.UnitMultiplier;
                        }
                    }
                }
            }

            return b;
        }

        /// <summary>
        /// Merge the actions into a single action.
        /// </summary>
        /// <param name="actions"></param>
        /// <returns></returns>
        public override IEnumerable<ActionConfig> GroupActions(IEnumerable<ActionConfig> actions)
        {
            //shrink multiple actions into a single one
            ConfEltList.AddRange(actions.Skip(1).Cast<ActionConfigServiceServerItBase>().Select(action => action.ConfEltList.FirstOrDefault()));


            //reorder return point
            List<ActionConfig> reorderedActions = new List<ActionConfig>();
            // The other actions' elements now live in this one, so only this instance is returned.
            // For example, with actions A, B and C holding one element each, the instance called
            // gains the first elements of B and C and is the sole action returned.
            reorderedActions.Add(this);

            //return
            return reorderedActions;
        }

        public void AddServerItCfgElt(IServerItConfElt cfg)
        {
            ConfEltList.Add(cfg);
        }

        public override string ToString()
        {
            string result = string.Format("{0}::Element Count={1}::Element List = ", base.ToString(), ConfEltList.Count);
            foreach (var element in ConfEltList)
            {
                result += string.Format("::{0}", element.ToString());
            }
            return result;
        }

        public override IList<string> GetListOfSubActions()
        {
            List<string> subActions = new List<string>();
            // A null list yields an empty result rather than an exception.
            if (ConfEltList != null)
            {
                foreach (var action in ConfEltList)
                {
                    subActions.Add(action.ServerITReference);
                }
            }
            return subActions;
        }
    }
}
