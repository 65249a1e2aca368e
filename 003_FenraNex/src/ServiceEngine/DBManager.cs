/*
 * Owns the three SQLite-backed tables (pair history, data collection and config) and prepares the
 * database at startup. Initialize creates each table, runs the provider's backup-or-restore step,
 * and calls ApplyInstallParam when the database or its backup was missing at launch. Any exception
 * stops the remaining steps and makes Initialize return false. The tables are then exposed through
 * interface-typed properties on the shared Instance.
 */
using RealPresenceContent.Utilities;
using System.IO;
using System.Windows;

namespace RealPresenceContent.ServiceEngine
{
    public class DBManager
    {
        #region "Singleton"

        private static DBManager m_instance;
        private DBManager()
        {
            m_sqlitePairHistoryTable = new SQLitePairHistoryTable();
            m_sqliteDataCollectionTable = new SQLiteDataCollectionTable();
            m_sqliteConfigTable = new SQLiteConfigTable();
        }

        /// <summary>
        /// Created lazily on first access, which also builds the three table objects.
        /// </summary>
        public static DBManager Instance
        {
            get
            {
                if(m_instance == null)
                {
                    m_instance = new DBManager();
                }
                return m_instance;
            }
        }

        #endregion


        #region "Interface"


        public bool Initialize()
        {
            try
            {
                string dbFullPath = Path.Combine(SpecialFolderExtention.GetUserAppDataPath(Application.Current), "PPA.s3db");
                // The backup path is the database path with ".bak" appended, for example
                // "...\PPA.s3db.bak".
                string backupFullPath = string.Format("{0}.bak", dbFullPath);

                // check database file is exist or not before create table
                bool dbFileExistBeforeCreateTable = File.Exists(dbFullPath) && File.Exists(backupFullPath);

                // init database file path
                SQLiteDBProvider.EnsureFilePath("PPA.s3db");

                // create database for every table

                // create pair history table in database
                m_sqlitePairHistoryTable.Initialize();

                // create data collection table in database
                m_sqliteDataCollectionTable.Initialize();

                // create config table in database
                m_sqliteConfigTable.Initialize();

                // check and restore database each time when ppa launched
                SQLiteDBProvider.BackupOrRestoreDb();

                // This is true only if both the database and its backup existed before this method
                // ran. If either was missing, for example on a first launch, the install
                // parameters are applied after the tables are created and the backup step has run.
                if (!dbFileExistBeforeCreateTable)
                {
                    ApplyInstallParam();
                }
            }
            catch (System.Exception)
            {
                // Any failure, including one from table creation or the backup step, is reported
                // only as false, and every later step is skipped.
                return false;
            }
            return true;
        }

        private void ApplyInstallParam()
        {
        }

        public void EnsureContactsTableForSpecificUser(string ldapUserName)
        {
        }

        public void EnsureChatHistoryTableForSpecificUser(string userName)
        {
        }
        #endregion

        #region "public property"
        // pair history table
        public IPairHistoryTable PairHistoryTable
        {
            get { return m_sqlitePairHistoryTable; }
        }

        // data collection table
        public IDataCollectionTable DataCollectionTable
        {
            get { return m_sqliteDataCollectionTable; }
        }

        public IConfigTable ConfigTable
        {
            get { return m_sqliteConfigTable; }
        }
        #endregion

        #region "private member"
        private SQLitePairHistoryTable m_sqlitePairHistoryTable;
        private SQLiteDataCollectionTable m_sqliteDataCollectionTable;
        private SQLiteConfigTable m_sqliteConfigTable;
        #endregion
    }
}
