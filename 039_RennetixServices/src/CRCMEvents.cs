/*
 * Keeps events as a history and reads them back. Events maps each History entry, expected to be a
 * CHistoValue, to the CRCMEvent in its CoreValue, and OrderedEvents sorts that list by date. The
 * nested enums are the types used by CRCMEvent's properties.
 */
namespace Rennetix.Services {
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Rennetix.Services.Security;
    using Rennetix.Services.Service; 

    [DataContractAttribute()]
    public class CRCMEvents : CHistory, IRCMEvents
    {
        #region Constructors

        public CRCMEvents() { }

        #endregion

        #region Enums

        /// <summary>
        /// None of these enums give explicit numbers, so their members count up from 0 in order.
        /// Inserting a member shifts the numbers of those after it, and serialized numbers then map
        /// to different members.
        /// </summary>
        public enum EVENT_TYPE : int
        {
            State,
            Edge,
            System
        }

        public enum EVENT_SEVERITY : int
        {
            None,
            Information,
            Warning,
            Default
        }

        public enum EVENT_STATUS : int
        {
            NonActive,
            Active,
            Finished,
            NewAndChecked,
            FinishedAndChecked
        }

        public enum EVENT_CAUSE : int
        {
            Unknown,
            Idn,
            Ipe,
        }

        #endregion

        #region Properties

        /// <summary>
        /// Return the lists of events
        /// </summary>
        public List<CRCMEvent> Events
        {
            get
            {
                List<CRCMEvent> events;

                if (History != null)
                {
                    // A new list is built on every read. An entry that is not a CHistoValue throws
                    // a NullReferenceException, and a CoreValue of another type gives a null item.
                    events = History.Select(h => (h as CHistoValue).CoreValue as CRCMEvent).ToList();
                }
                else
                {
                    events = new List<CRCMEvent>();
                }

                return events;
            }
        }

        /// <summary>
        /// Return the lists of the events ordered by date starting with the
        /// oldest one
        /// </summary>
        public List<CRCMEvent> OrderedEvents
        {
            get
            {
                List<CRCMEvent> events;

                // Events is recomputed for the check and again for the sort. OrderBy is stable, so
                // events sharing a Date keep their History order.
                if (this.Events != null && this.Events.Any())
                {
                    events = this.Events.OrderBy(e => e.Date).ToList();
                }
                else
                {
                    events = new List<CRCMEvent>();
                }

                return events;
            }
        }

        #endregion
    }
}
