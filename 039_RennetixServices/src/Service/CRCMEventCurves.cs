/*
 * Declares an event curve type in the Service namespace that adds nothing to CEventCurves except
 * that it also implements IEN50160EventCurves.
 */
namespace Rennetix.Services.Service
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using Rennetix.Services.Quality;

    [DataContractAttribute()]
    public class CRCMEventCurves : CEventCurves, IEN50160EventCurves
    {
        #region constructors

        public CRCMEventCurves() {}

        #endregion
    }
}
