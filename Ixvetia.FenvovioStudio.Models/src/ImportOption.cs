/*
 * Carries the settings for an import as a mutable bag of values that callers read and set through
 * pass-through properties. The constructor sets every setting explicitly, so a new instance is
 * ready to use without further calls. Some merge choices are an ImportMergeMode, which can hold
 * more than two states, while others with similar names are plain booleans. Neither kind is
 * validated or cross-checked here. The class has no serialization attributes, unlike the
 * DataContract models beside it.
 */
namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// Every backing field below is private and is reached only through its property, so the
    /// defaults come from the constructor alone.
    /// </summary>
    public class ImportOption
    {
        bool p_IsServer;
        bool p_MergePartner;
        bool p_IsAlphaSorter;
        /// <summary>
        /// Despite the "Is" prefix, this field and the other ImportMergeMode fields hold an enum
        /// value, not a flag.
        /// </summary>
        ImportMergeMode p_IsFullMergeForHierarchy;
        bool p_IsFullMergeRole;
        bool p_IsFullMergeForUnits;
        bool p_IsFullMergeForMeasurementPoint;
        ImportMergeMode p_IsFullMergeForCategories;
        ImportMergeMode p_IsFullMergeForParameter;
        ImportMergeMode p_IsFullMergeForVariable;
        ImportMergeMode p_IsFullMergeForAttribute;
        ImportMergeMode p_IsFullMergeForFunctionalNode;
        ImportMergeMode p_IsFullMergeForEntities;
        ImportMergeMode p_IsFullMergeMinuteStat;
        bool p_IsFullImportDcs;
        bool p_IsParallelImportDcs;
        bool p_IsFullMergeAlerts;
        bool p_IsFullMergeTemplates;
        string p_PortalDatabaseName;
        ImportCheckOptions p_Check;




        /// <summary>
        /// Sets the defaults: IsServer, MergePartner and every boolean merge or DCS flag become
        /// true, and IsAlphaSorter becomes false. Each ImportMergeMode setting becomes FullMerge
        /// and Check becomes Import, so a caller who changes nothing gets a full merge of
        /// everything.
        /// </summary>
        public ImportOption()
        {
            IsServer = true;
            MergePartner = true;
            IsAlphaSorter = false;
            IsFullMergeForHierarchy = ImportMergeMode.FullMerge;
            IsFullMergeRole = true;
            IsFullMergeForUnits = true;
            IsFullMergeForMeasurementPoint = true;
            IsFullMergeForCategories = ImportMergeMode.FullMerge;
            IsFullMergeForParameter = ImportMergeMode.FullMerge;
            IsFullMergeForVariable = ImportMergeMode.FullMerge;
            IsFullMergeForAttribute = ImportMergeMode.FullMerge;
            IsFullMergeForFunctionalNode = ImportMergeMode.FullMerge;
            IsFullMergeForEntities = ImportMergeMode.FullMerge;
            IsFullMergeMinuteStat = ImportMergeMode.FullMerge;
            IsFullMergeAlerts = true;
            IsFullMergeTemplates = true;
            IsFullImportDcs = true;
            IsParallelImportDcs = true;
            // Starts as an empty string rather than null; a later setter may still store null,
            // because the property does no checking.
            PortalDatabaseName = string.Empty;
            Check = ImportCheckOptions.Import;
        }

        public bool IsServer
        {
            get { return p_IsServer; }
            set { p_IsServer = value; }
        }
        public bool MergePartner
        {
            get { return p_MergePartner; }
            set { p_MergePartner = value; }
        }
        public bool IsAlphaSorter
        {
            get { return p_IsAlphaSorter; }
            set { p_IsAlphaSorter = value; }
        }
        public ImportMergeMode IsFullMergeForHierarchy
        {
            get { return p_IsFullMergeForHierarchy; }
            set { p_IsFullMergeForHierarchy = value; }
        }

        public bool IsFullMergeRole
        {
            get { return p_IsFullMergeRole; }
            set { p_IsFullMergeRole = value; }
        }

        public bool IsFullMergeForUnits
        {
            get { return p_IsFullMergeForUnits; }
            set { p_IsFullMergeForUnits = value; }
        }

        public bool IsFullMergeForMeasurementPoint
        {
            get { return p_IsFullMergeForMeasurementPoint; }
            set { p_IsFullMergeForMeasurementPoint = value; }
        }

        public ImportMergeMode IsFullMergeForCategories
        {
            get { return p_IsFullMergeForCategories; }
            set { p_IsFullMergeForCategories = value; }
        }

        public ImportMergeMode IsFullMergeForParameter
        {
            get { return p_IsFullMergeForParameter; }
            set { p_IsFullMergeForParameter = value; }
        }

        public ImportMergeMode IsFullMergeForVariable
        {
            get { return p_IsFullMergeForVariable; }
            set { p_IsFullMergeForVariable = value; }
        }

        public ImportMergeMode IsFullMergeForAttribute
        {
            get { return p_IsFullMergeForAttribute; }
            set { p_IsFullMergeForAttribute = value; }
        }

        public ImportMergeMode IsFullMergeForFunctionalNode
        {
            get { return p_IsFullMergeForFunctionalNode; }
            set { p_IsFullMergeForFunctionalNode = value; }
        }

        public ImportMergeMode IsFullMergeForEntities
        {
            get { return p_IsFullMergeForEntities; }
            set { p_IsFullMergeForEntities = value; }
        }

        public ImportMergeMode IsFullMergeMinuteStat
        {
            get { return p_IsFullMergeMinuteStat; }
            set { p_IsFullMergeMinuteStat = value; }
        }

        public bool IsFullImportDcs
        {
            get { return p_IsFullImportDcs; }
            set { p_IsFullImportDcs = value; }
        }
        /// <summary>
        /// Stored independently of IsFullImportDcs, so both combinations of the two DCS flags can
        /// be set.
        /// </summary>
        public bool IsParallelImportDcs
        {
            get { return p_IsParallelImportDcs; }
            set { p_IsParallelImportDcs = value; }
        }

        public bool IsFullMergeAlerts
        {
            get { return p_IsFullMergeAlerts; }
            set { p_IsFullMergeAlerts = value; }
        }

        public bool IsFullMergeTemplates
        {
            get { return p_IsFullMergeTemplates; }
            set { p_IsFullMergeTemplates = value; }
        }

        /// <summary>
        /// Whatever string is assigned is kept as given, including null or whitespace.
        /// </summary>
        public string PortalDatabaseName
        {
            get { return p_PortalDatabaseName; }
            set { p_PortalDatabaseName = value; }
        }

        /// <summary>
        /// Defaults to ImportCheckOptions.Import in the constructor.
        /// </summary>
        public ImportCheckOptions Check
        {
            get { return p_Check; }
            set { p_Check = value; }
        }
    }
}
