using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Rennetix.Services.Quality;

namespace Rennetix.Services
{
    /// <summary>
    /// Power-quality event history; each history entry wraps one CEN50160_Event.
    /// </summary>
    [DataContract]
    public class CEN50160_Events : CHistory, IEN50160_Events
    {
        /// <summary>
        /// None is 0 and the members run in sequence, so I1 is 1 and CutOff is 12.
        /// </summary>
        public enum ESOURCE_TYPE : int
        {
            None = 0               // None

            ,
            I1 // Courant 1
 ,
            I2 // Courant 2
 ,
            I3 // Courant 3
 ,
            V1 // Tension simple 1
 ,
            V2 // Tension simple 2
 ,
            V3 // Tension simple 3
 ,
            U12 // Tension composée 1-2
 ,
            U23 // Tension composée 2-3
 ,
            U31 // Tension composée 3-1
 ,
            IN // Courant sur le neutre
 ,
            VN // Tension sur le neutre
,
            CutOff // CutOff
        };

        public enum ENATURE_TYPE : int
        {
            None = 0       // Pas de défaut détecté

            ,
            Swell = 1          // Surtension

            ,
            Sag = 2           // Creux

            ,
            CutOff = 3             // Coupure

            ,
            OverLoadCurrent = 4     // Surcharge
        };

        /// <summary>
        /// NT_NONE is 6 and is the fallback that the event's NetworkType setter uses.
        /// </summary>
        public enum ENETWORK_TYPE : int
        {
            NT_1BL = 0           // 1 BL : Monophase

            ,
            NT_2BL = 1           // 2BL : Biphase avec neutre

            ,
            NT_3BL = 2           // 3BL : Triphase VRE 1-2-3 et I 1-2-3

            ,
            NT_3NBL = 3          // 3NBL : Triphase VRE 1-2-3, I 1-2-3 et IN

            ,
            NT_4BL = 4           // 4BL : Tétraphase VRE 1-2-3-N et I 1-2-3

            ,
            NT_4NBL = 5          // 4NBL : Tétraphase VRE 1-2-3-N, I 1-2-3 et IN

            ,
            NT_NONE = 6
        };

        /// <summary>
        /// Returns the history measurements as an <see cref="T:System.Collections.Generic.List`1" />.
        /// </summary>
        /// <value>The measurements as an <see cref="T:System.Collections.Generic.List`1" />.</value>
        public List<CEN50160_Event> Events 
        {
           // A null History gives an empty list; an entry whose core value is not an event comes
           // out as a null element.
           get 
           { 
              return History != null ?
                                       History.Select( h => (h as CHistoValue).CoreValue as CEN50160_Event).ToList()
                                        :
                                        new List<CEN50160_Event>();
           }
        }

        /// <summary>
        /// Sorted by Date ascending; every access rebuilds Events, which is then enumerated twice.
        /// </summary>
        public List<CEN50160_Event> OrderedEvents
        {
           get 
           { 
              return Events != null && Events.Any() ? 
                                                     Events.OrderBy(e => e.Date).ToList() 
                                                    : 
                                                    new List<CEN50160_Event>();
           }
        }

        #region Constructors

        public CEN50160_Events()
        { }
        #endregion
        #region Value

        public override string Value
        {
            // Reports only the first event in stored order, not the earliest one, and an empty
            // history gives an empty string.
            get
            {
                string strReturn = string.Empty;
                if (Events != null && Events.Any()) 
                {
                    strReturn = Events[0].ToString();
                }
                return strReturn;
            }
        }
        #endregion

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }
    }
}
