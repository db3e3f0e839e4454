namespace Ixvetia.EnergyServer.Infrastructure.Resource {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixvetia.EnergyServer.Infrastructure.Resource.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rapport d&apos;activités.
        /// </summary>
        public static string ActivityReportTitle {
            get {
                return ResourceManager.GetString("ActivityReportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date de création.
        /// </summary>
        public static string CreationDateTitle {
            get {
                return ResourceManager.GetString("CreationDateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Données Fluide.
        /// </summary>
        public static string DataFluid {
            get {
                return ResourceManager.GetString("DataFluid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description du service Datalogger.
        /// </summary>
        public static string DataloggerServiceDescriptionName {
            get {
                return ResourceManager.GetString("DataloggerServiceDescriptionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom d&apos;affichage Datalogger.
        /// </summary>
        public static string DataloggerServiceDisplayName {
            get {
                return ResourceManager.GetString("DataloggerServiceDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom du service Datalogger.
        /// </summary>
        public static string DataloggerServiceName {
            get {
                return ResourceManager.GetString("DataloggerServiceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pas d&apos;échantillonnage.
        /// </summary>
        public static string DataPoolingTime {
            get {
                return ResourceManager.GetString("DataPoolingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nature.
        /// </summary>
        public static string DataQualityDefaultTitle {
            get {
                return ResourceManager.GetString("DataQualityDefaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type de données.
        /// </summary>
        public static string DataType {
            get {
                return ResourceManager.GetString("DataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unité.
        /// </summary>
        public static string DataUnit {
            get {
                return ResourceManager.GetString("DataUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Utilisation des données.
        /// </summary>
        public static string DataUse {
            get {
                return ResourceManager.GetString("DataUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Origine.
        /// </summary>
        public static string DefaultOriginTitle {
            get {
                return ResourceManager.GetString("DefaultOriginTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Détails.
        /// </summary>
        public static string DetailsTitle {
            get {
                return ResourceManager.GetString("DetailsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication.
        /// </summary>
        public static string DeviceCommunicationDefaultTitle {
            get {
                return ResourceManager.GetString("DeviceCommunicationDefaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date de fin de période.
        /// </summary>
        public static string EndDateLastDefautTitle {
            get {
                return ResourceManager.GetString("EndDateLastDefautTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equipement.
        /// </summary>
        public static string EquipementTitle {
            get {
                return ResourceManager.GetString("EquipementTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentification host distant impossible.
        /// </summary>
        public static string ErrorRemoteServerLogin {
            get {
                return ResourceManager.GetString("ErrorRemoteServerLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accès, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Access {
            get {
                return ResourceManager.GetString("EventReason_Access", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Communication {
            get {
                return ResourceManager.GetString("EventReason_Communication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Configuration {
            get {
                return ResourceManager.GetString("EventReason_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Téléchargement, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Download {
            get {
                return ResourceManager.GetString("EventReason_Download", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Exception {
            get {
                return ResourceManager.GetString("EventReason_Exception", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interdit, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Forbidden {
            get {
                return ResourceManager.GetString("EventReason_Forbidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentification, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Login {
            get {
                return ResourceManager.GetString("EventReason_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inconnu, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Unknown {
            get {
                return ResourceManager.GetString("EventReason_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chargement, &lt;{0}&gt;.
        /// </summary>
        public static string EventReason_Upload {
            get {
                return ResourceManager.GetString("EventReason_Upload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evènements.
        /// </summary>
        public static string EventsTitle {
            get {
                return ResourceManager.GetString("EventsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminée.
        /// </summary>
        public static string FinishedTitle {
            get {
                return ResourceManager.GetString("FinishedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passerelle.
        /// </summary>
        public static string GatewayTitle {
            get {
                return ResourceManager.GetString("GatewayTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to En cours.
        /// </summary>
        public static string InProgressTitle {
            get {
                return ResourceManager.GetString("InProgressTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adresse IP.
        /// </summary>
        public static string IpAddress {
            get {
                return ResourceManager.GetString("IpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adresse JBus.
        /// </summary>
        public static string JBUSAddress {
            get {
                return ResourceManager.GetString("JBUSAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminées.
        /// </summary>
        public static string NewFinishedTitle {
            get {
                return ResourceManager.GetString("NewFinishedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to En cours.
        /// </summary>
        public static string NewInProgressTitle {
            get {
                return ResourceManager.GetString("NewInProgressTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurrence(s).
        /// </summary>
        public static string OccurrencesTitle {
            get {
                return ResourceManager.GetString("OccurrencesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminées.
        /// </summary>
        public static string OldFinishedTitle {
            get {
                return ResourceManager.GetString("OldFinishedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to En cours.
        /// </summary>
        public static string OldInProgressTitle {
            get {
                return ResourceManager.GetString("OldInProgressTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parents.
        /// </summary>
        public static string Parents {
            get {
                return ResourceManager.GetString("Parents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent.
        /// </summary>
        public static string ParentTitle {
            get {
                return ResourceManager.GetString("ParentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type de protocole.
        /// </summary>
        public static string ProtocolType {
            get {
                return ResourceManager.GetString("ProtocolType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evènement.
        /// </summary>
        public static string Reason {
            get {
                return ResourceManager.GetString("Reason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribution des données.
        /// </summary>
        public static string RemoteServerDefaultTitle {
            get {
                return ResourceManager.GetString("RemoteServerDefaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dernière distribution.
        /// </summary>
        public static string SendDateTitle {
            get {
                return ResourceManager.GetString("SendDateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type de serveur.
        /// </summary>
        public static string ServerType {
            get {
                return ResourceManager.GetString("ServerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom du serveur.
        /// </summary>
        public static string ServeurNameTitle {
            get {
                return ResourceManager.GetString("ServeurNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom du site.
        /// </summary>
        public static string SiteNameTitle {
            get {
                return ResourceManager.GetString("SiteNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        public static string SourceNameTitle {
            get {
                return ResourceManager.GetString("SourceNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date de début de période.
        /// </summary>
        public static string StartDateFirstDefautTitle {
            get {
                return ResourceManager.GetString("StartDateFirstDefautTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Etat.
        /// </summary>
        public static string StateTitle {
            get {
                return ResourceManager.GetString("StateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synthèse.
        /// </summary>
        public static string SynthesisTitle {
            get {
                return ResourceManager.GetString("SynthesisTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nom d&apos;utilisateur.
        /// </summary>
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
    }
}
