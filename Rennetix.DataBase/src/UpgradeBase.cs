using System.Diagnostics.CodeAnalysis;

namespace Rennetix.DataBase
{
    /// <summary>
    /// Provide methods whose need to be called before and after DB upgradation
    /// </summary>
    public abstract class UpgradeBase
    {
        /// <summary>
        /// Method called before DB upgradation
        /// </summary>
        public abstract void BeforeDatabaseUpgrade();

        /// <summary>
        /// Method called after DB upgradation
        /// </summary>
        public abstract void AfterDatabaseUpgrade();
    }
}
