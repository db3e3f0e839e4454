/*
 * Brings a database up to a target version by running SQL scripts stored in XML files, one per
 * version step. Callers set the connection string, the script folder and the file prefix. The
 * provider name and target version come from protected fields that must be set before UpgradeDB
 * runs. UpgradeDB checks the version, then loads the script named after the current version and
 * runs it in its own connection and transaction. It repeats this, reading the version again each
 * time, until the version equals the target. A failed step is rolled back and logged, and
 * UpgradeDB then returns false.
 */
namespace Rennetix.Base.DataBase
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Data.Metadata.Edm;
	using System.Data.EntityClient;
	using System.Xml.Serialization;
	using System.IO;
	using System.Data.Objects;
	using log4net;

	public abstract class UpgradeDBBase
	{
		#region Members
		protected string m_upgradeFileNamePrefix;
		protected string m_upgradeFilePath;

		protected string m_providerName;
		protected string m_connectionString;

		/// <summary>
		/// UpgradeDB calls this again on every loop pass, so each step's script must change the
		/// version it reports or the loop keeps going.
		/// </summary>
		protected abstract VersionNumber GetDBVersionNumber();
		protected VersionNumber m_currentVersionNb = null;
		/// <summary>
		/// UpgradeDB stops once the database version IsEqual to this one.
		/// </summary>
		protected VersionNumber m_versionNumberToReach = null;
		
		protected ObjectContext m_db = null;

		private ILog m_log = LogManager.GetLogger(typeof(UpgradeDBBase));
		#endregion

		#region Constructors
		protected UpgradeDBBase()
		{
			// Rien de spécial à initialiser, c'est une classe abstraite
		}
		#endregion

		#region Properties
		public string UpgradeFilePath
		{
			get
			{
				return m_upgradeFilePath;
			}
			set
			{
				m_upgradeFilePath = value;
			}
		}

		public string UpgradeFileNamePrefix
		{
			get
			{
				return m_upgradeFileNamePrefix;
			}
			set
			{
				m_upgradeFileNamePrefix = value;
			}
		}

		public string ConnectionString
		{
			get
			{
				return m_connectionString;
			}
			set
			{
				m_connectionString = value;
			}
		}

		public VersionNumber CurrentVersionNb
		{
			get
			{
				// Each read queries the database again, so it reflects the last committed step; a
				// value set through the setter is replaced on the next read.
				m_currentVersionNb = GetDBVersionNumber();
				return m_currentVersionNb;
			}
			set
			{
				m_currentVersionNb = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Check if database version is uptodate
		/// </summary>
		/// <returns>true if version number is uptodate, false otherwise</returns>
		protected bool VersionIsUpToDate()
		{
			bool versionIsUTD = false;
			// A null version counts as not up to date, which sends UpgradeDB into the upgrade
			// path.
			if (CurrentVersionNb != null)
			{
				versionIsUTD = CurrentVersionNb.IsEqual(m_versionNumberToReach);
			}
			else
			{
				m_log.ErrorFormat("CurrentVersionNb is null");
			}
			return versionIsUTD;
		}

		/// <summary>
		/// try db upgrade
		/// </summary>
		/// <returns></returns>
		public virtual bool UpgradeDB()
		{
			bool dbUpgradeResultIsOk = false;

			if (!VersionIsUpToDate())
			{
				// This call is outside the try, so an unknown provider name throws out of
				// UpgradeDB instead of making it return false.
				DbProviderFactory factory = DbProviderFactories.GetFactory(m_providerName);

				try
				{
					// Loop until the DB version is UpToDate
					while (!GetDBVersionNumber().IsEqual(m_versionNumberToReach))
					{
						// Each step gets a fresh connection and transaction, so a failure undoes
						// only the current step and earlier steps stay committed.
						using (DbConnection connection = factory.CreateConnection())
						{
							connection.ConnectionString = m_connectionString;
							connection.Open();
							DbTransaction transaction = null;
							try
							{
								transaction = connection.BeginTransaction();

								// Create the command within the transaction
								IDbCommand cmd = connection.CreateCommand();
								cmd.Transaction = transaction;
								// Read the sql file and retrieve the SQL statement or procedure to call
								string dbUpgradeFileName = Path.Combine(UpgradeFilePath ?? string.Empty, UpgradeFileNamePrefix + CurrentVersionNb.MajorVersionNumber + "." + CurrentVersionNb.MinorVersionNumber + ".xml");
								UpgradeDBScript dbUpgradeScriptToExecute = GetDBScript(dbUpgradeFileName);
								// GetDBScript returns null when the file is missing or unreadable,
								// and this dereference then throws into the catch below, which
								// rolls back the step.
								string cmdScript = dbUpgradeScriptToExecute.UpgradeCmdScript;
								cmd.CommandText = cmdScript;

								// Execute the command
								IDataReader dataReader = cmd.ExecuteReader();
								// The returned rows are not used; the reader is closed before the
								// commit.
								dataReader.Close();

								transaction.Commit();
							}
							catch (Exception ex)
							{
								// The transaction is still null if BeginTransaction itself failed,
								// so there is nothing to roll back.
								if (transaction != null)
								{
									this.m_log.ErrorFormat("DB upgrade error!!! Begin rollback");
									// Rollback transaction
									transaction.Rollback();
									this.m_log.ErrorFormat("DB upgrade error!!! End rollback");
								}
								// The rethrow leaves the loop and reaches the outer catch, which
								// logs the message and leaves the result false.
								throw ex;
							}
						}
					}
					// Reached only once the loop sees the target version.
					dbUpgradeResultIsOk = true;

					m_log.ErrorFormat("DB is uptodate now.");
					m_log.ErrorFormat("Current DB version: " + CurrentVersionNb.MajorVersionNumber + "." + CurrentVersionNb.MinorVersionNumber);
				}
				catch (Exception ex)
				{
					this.m_log.ErrorFormat("DB upgrade error!!! Stop of upgrade: " + ex.Message);
				}
			}
			else
			{
				// No connection is opened on this path.
				m_log.ErrorFormat("DB is uptodate.");
				m_log.ErrorFormat("Current DB version: " + CurrentVersionNb.MajorVersionNumber + "." + CurrentVersionNb.MinorVersionNumber);
				dbUpgradeResultIsOk = true;
			}

			return dbUpgradeResultIsOk;
		}

		/// <summary>
		/// Récupération
		/// </summary>
		/// <param name="dbUpgradeFileName"></param>
		/// <returns></returns>
		protected UpgradeDBScript GetDBScript(string dbUpgradeFileName)
		{
			// Missing or undeserializable files are logged rather than thrown, and the method
			// returns null for both; the file is opened read-only with shared read access.
			UpgradeDBScript dbUpgradeScript = null;
			FileStream fileStream = null;
			if (File.Exists(dbUpgradeFileName))
			{
				try
				{
					fileStream = new FileStream(dbUpgradeFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
					// open the file trough the Deserialize class of .NET
					XmlSerializer serializer = new XmlSerializer(typeof(UpgradeDBScript));
					dbUpgradeScript = (UpgradeDBScript)serializer.Deserialize(fileStream);
					fileStream.Close();
				}
				catch (Exception ex)
				{
					m_log.ErrorFormat("Error in upgrade file deserialization file " + dbUpgradeFileName + ex.Message);
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
			}
			else
			{
				m_log.ErrorFormat("Upgrade file " + dbUpgradeFileName + " doesn't exist!");
			}
			return dbUpgradeScript;
		}
		#endregion
	}
}
