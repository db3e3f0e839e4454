/*
 * Declares a serializable event curve type that adds nothing to CEventCurves except that it also
 * implements IEN50160EventCurves.
 */
namespace Rennetix.Services {
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Rennetix.Services.Quality;
    using Rennetix.Services.Service;

    [DataContractAttribute()]
    public class CEN50160EventCurves : CEventCurves, IEN50160EventCurves {
        #region constructors

        public CEN50160EventCurves() { }

        #endregion
    }
}
