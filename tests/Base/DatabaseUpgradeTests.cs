/*
 * Tests a schema upgrade that runs XML scripts against a SQLite file until the version stored in
 * its DBVersion table reaches a target. Each test gets a fresh temporary folder holding a database
 * at version 1.0 and two scripts, one per step, and each script also raises the stored minor
 * number. A nested subclass points the upgrade base class at that folder and reads the version
 * back from the table. Dispose releases pooled connections before deleting the folder.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Rennetix.DataBase;
using Xunit;

namespace Rennetix.Tests.Base
{
    public class DatabaseUpgradeTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, and xUnit builds one instance per test, so tests never share a
        /// database or scripts.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "upgrade-" + Guid.NewGuid().ToString("N"));

        /// <summary>An upgrade of a SQLite file whose version sits in table DBVersion.</summary>
        private class UpgradeTestDB : UpgradeDBBase
        {
            public UpgradeTestDB(string folder, int major, int minor) : base(null)
            {
                // Matches the names WriteScript gives, such as UpgradeTestv1.0.xml.
                m_upgradeFileNamePrefix = "UpgradeTestv";
                m_upgradeFilePath = folder;
                m_providerName = "System.Data.SQLite";
                m_connectionString = "Data Source=" + Path.Combine(folder, "test.sqlite");
                m_versionNumberToReach = new VersionNumber { MajorVersionNumber = major, MinorVersionNumber = minor };
            }

            protected override VersionNumber GetDBVersionNumber()
            {
                using (var cn = new SQLiteConnection(m_connectionString))
                {
                    cn.Open();
                    var cmd = new SQLiteCommand("SELECT MajorVersionNumber, MinorVersionNumber FROM DBVersion", cn);
                    using (var reader = cmd.ExecuteReader())
                    {
                        reader.Read();
                        return new VersionNumber { MajorVersionNumber = reader.GetInt32(0), MinorVersionNumber = reader.GetInt32(1) };
                    }
                }
            }
        }

        public DatabaseUpgradeTests()
        {
            Directory.CreateDirectory(_folder);
            Execute("CREATE TABLE DBVersion (MajorVersionNumber INTEGER, MinorVersionNumber INTEGER); INSERT INTO DBVersion VALUES (1, 0);");
            // Each script moves the stored version one step, 1.0 to 1.1 and then 1.1 to 1.2;
            // without its UPDATE the stored version would stay where it was after the script ran.
            WriteScript("1.0", "CREATE TABLE Site (Name TEXT); UPDATE DBVersion SET MinorVersionNumber = 1;");
            WriteScript("1.1", "ALTER TABLE Site ADD COLUMN Address TEXT; UPDATE DBVersion SET MinorVersionNumber = 2;");
        }

        public void Dispose()
        {
            // Pooled connections can keep test.sqlite open, which would make the delete fail; a
            // delete that still fails is ignored so cleanup does not fail a test.
            SQLiteConnection.ClearAllPools();
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        private void WriteScript(string version, string sql)
        {
            File.WriteAllText(Path.Combine(_folder, "UpgradeTestv" + version + ".xml"),
                "<UpgradeDBScript><UpgradeCmdScript>" + sql + "</UpgradeCmdScript></UpgradeDBScript>");
        }

        private void Execute(string sql)
        {
            using (var cn = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "test.sqlite")))
            {
                cn.Open();
                new SQLiteCommand(sql, cn).ExecuteNonQuery();
            }
        }

        [Fact]
        public void ScriptsRunInVersionOrderUpToTheTarget()
        {
            var upgrade = new UpgradeTestDB(_folder, 1, 2);
            Assert.True(upgrade.UpgradeDB());
            Assert.True(upgrade.CurrentVersionNb.IsEqual(new VersionNumber { MajorVersionNumber = 1, MinorVersionNumber = 2 }));
            // Throws, and so fails the test, unless the 1.1 script added the Address column.
            Execute("INSERT INTO Site (Name, Address) VALUES ('a', 'b')");
        }

        [Fact]
        public void AMissingScriptStopsTheUpgradeAndKeepsTheStepsDone()
        {
            var upgrade = new UpgradeTestDB(_folder, 1, 3);
            Assert.False(upgrade.UpgradeDB());
            // No script exists for 1.2, so the test expects false and the version left at 1.2 by
            // the two scripts that did run.
            Assert.Equal(2, upgrade.CurrentVersionNb.MinorVersionNumber);
        }
    }
}
