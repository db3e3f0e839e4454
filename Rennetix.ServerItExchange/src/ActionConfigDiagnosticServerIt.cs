/*
 * Abstract config for diagnostic actions that adds the service type to query. ServiceType is kept
 * out of XML, so ServiceTypeName is the form that is stored: reading it gives the type's full
 * name, and writing it rebuilds the Type through Toolbox.CreateServiceTypeFromServiceName.
 */
using System;
using System.ComponentModel.Composition;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Services;

namespace Rennetix.ServerItExchange
{
    //===============================================================================================================
    //                          ActionConfigDiagnosticServerIt
    //===============================================================================================================
    [Export(typeof(ActionConfig))]
    public abstract class ActionConfigDiagnosticServerIt : ActionConfigServerItBase
    {
        //===============================================================================================================
        //                          ServiceType
        //===============================================================================================================

        [System.Xml.Serialization.XmlIgnore]
        public Type ServiceType { get; set; }

        public string ServiceTypeName
        {
            get
            {
                // Reading this before ServiceType is set throws NullReferenceException, because
                // FullName is taken on a null reference.
                return ServiceType.FullName;
            }
            set
            {
                // The type is rebuilt from the name on every assignment, including when the object
                // is deserialized from XML.
                ServiceType = Toolbox.CreateServiceTypeFromServiceName(value);
            }
        }
    }
}
