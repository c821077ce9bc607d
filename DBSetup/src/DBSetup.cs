/*
 * Sets up and upgrades the application's SQLite database as an installer custom action. Install
 * copies shipped database files into a folder under the user's local application data, opens a
 * DBUpdate.txt log, backs up any existing database under a timestamped name, creates an empty
 * database when none exists, and then runs seven embedded SQL scripts over one connection,
 * splitting each script on GO lines. The log writer and the database path are instance fields that
 * Install sets, so every helper that writes the log depends on Install having opened it first. A
 * create failure, a failed main script or an exception ends in a rollback and an InstallException.
 * DbCloner opens the same database and reads every row of ToolTable.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using DBSetup.Properties;

namespace DBSetup
{
    /// <summary>
    /// RunInstaller(true) lets the installer host find and run this class's Install and Uninstall
    /// overrides.
    /// </summary>
    [RunInstaller(true)]
    public class DBSetup : Installer
    {
        /// <summary>
        /// File name only; Install joins it to the local application data folder to set _DBFile.
        /// </summary>
        const string DB_FILE_NAME = "JalreVelDataLite.db";
        /// <summary>
        /// The {0} placeholder takes the full database path, as in UpdateDB and CloneDb.
        /// </summary>
        const string DB_CON_STR = "Data Source={0};Integrated Security=True;User Instance=True;";
        /// <summary>
        /// Holds the container made in InitializeComponent, which Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Log writer opened by Install over fs; the script runners, CreateDB and UpdateDB all
        /// write to it, so it must be open before any of them runs.
        /// </summary>
        StreamWriter _swLogOutput;
        /// <summary>
        /// Full path of the database file, set by Install before CreateDB, UpdateDB or CloneDb read
        /// it.
        /// </summary>
        string _DBFile;
        FileStream fs;

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public DBSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the main embedded script one GO-separated piece at a time and returns false if any
        /// piece threw; UpdateDB returns this result as its own.
        /// </summary>
        private bool RunUpdateScript(SQLiteConnection sqlCon)
        {
            int ret;
            // With Multiline, ^ matches at every line start, so each line beginning with GO in any
            // case ends a piece and the GO text is dropped: "CREATE TABLE A(x);\nGO\nCREATE TABLE
            // B(y);" splits into "CREATE TABLE A(x);\n" and "\nCREATE TABLE B(y);".
            Regex splitter = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string[] statements = splitter.Split(Resources.JalreVelDatasql);
            // One command object is reused for every piece; only its text changes between runs.
            SQLiteCommand command = sqlCon.CreateCommand();
            command.Connection = sqlCon;
            bool bRet = true;
            foreach (string sql in statements)
            {
                // Only zero-length pieces are skipped, such as the empty first piece produced when
                // a script starts with GO.
                if (sql.Length > 0)
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    try
                    {
                        // ExecuteNonQuery returns the number of rows changed; statements that
                        // report zero or a negative count write nothing to the log.
                        ret = command.ExecuteNonQuery();
                        if (ret > 0)
                        {
                            _swLogOutput.WriteLine(sql + " " + ret + " row(s) affected");
                        }
                    }
                    catch (Exception e)
                    {
                        _swLogOutput.WriteLine("SQL Line Failed: " + sql);
                        _swLogOutput.WriteLine(e.Message);
                        // A failing piece is logged with its text and error, marks the run as
                        // failed, and the loop goes on, so later pieces still run.
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Same splitting, execution and logging as RunUpdateScript, applied to the
        /// HandleSerialNumber script; UpdateDB does not use its return value.
        /// </summary>
        private bool RunUpdate_HandleSerialNumber_Script(SQLiteConnection sqlCon)
        {
            int ret;
            Regex splitter = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string[] statements = splitter.Split(Resources.JalreVelDatasql_HandleSerialNumber);
            SQLiteCommand command = sqlCon.CreateCommand();
            command.Connection = sqlCon;
            bool bRet = true;
            foreach (string sql in statements)
            {
                if (sql.Length > 0)
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    try
                    {
                        ret = command.ExecuteNonQuery();
                        if (ret > 0)
                        {
                            _swLogOutput.WriteLine(sql + " " + ret + " row(s) affected");
                        }
                    }
                    catch (Exception e)
                    {
                        _swLogOutput.WriteLine("SQL Line Failed: " + sql);
                        _swLogOutput.WriteLine(e.Message);
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Same steps as RunUpdateScript for the PullDuration script; its result is not checked by
        /// UpdateDB.
        /// </summary>
        private bool RunUpdate_PullDuration_Script(SQLiteConnection sqlCon)
        {
            int ret;
            Regex splitter = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string[] statements = splitter.Split(Resources.JalreVelDatasql_PullDuration);
            SQLiteCommand command = sqlCon.CreateCommand();
            command.Connection = sqlCon;
            bool bRet = true;
            foreach (string sql in statements)
            {
                if (sql.Length > 0)
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    try
                    {
                        ret = command.ExecuteNonQuery();
                        if (ret > 0)
                        {
                            _swLogOutput.WriteLine(sql + " " + ret + " row(s) affected");
                        }
                    }
                    catch (Exception e)
                    {
                        _swLogOutput.WriteLine("SQL Line Failed: " + sql);
                        _swLogOutput.WriteLine(e.Message);
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Same steps as RunUpdateScript for the TorqueSource script; its result is not checked by
        /// UpdateDB.
        /// </summary>
        private bool RunUpdate_TorqueSource_Script(SQLiteConnection sqlCon)
        {
            int ret;
            Regex splitter = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string[] statements = splitter.Split(Resources.JalreVelDatasql_TorqueSource);
            SQLiteCommand command = sqlCon.CreateCommand();
            command.Connection = sqlCon;
            bool bRet = true;
            foreach (string sql in statements)
            {
                if (sql.Length > 0)
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    try
                    {
                        ret = command.ExecuteNonQuery();
                        if (ret > 0)
                        {
                            _swLogOutput.WriteLine(sql + " " + ret + " row(s) affected");
                        }
                    }
                    catch (Exception e)
                    {
                        _swLogOutput.WriteLine("SQL Line Failed: " + sql);
                        _swLogOutput.WriteLine(e.Message);
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Same steps as RunUpdateScript for the MotorTorque script; its result is not checked by
        /// UpdateDB.
        /// </summary>
        private bool RunUpdate_MotorTorque_Script(SQLiteConnection sqlCon)
        {
            int ret;
            Regex splitter = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string[] statements = splitter.Split(Resources.JalreVelDatasql_MotorTorque);
            SQLiteCommand command = sqlCon.CreateCommand();
            command.Connection = sqlCon;
            bool bRet = true;
            foreach (string sql in statements)
            {
                if (sql.Length > 0)
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    try
                    {
                        ret = command.ExecuteNonQuery();
                        if (ret > 0)
                        {
                            _swLogOutput.WriteLine(sql + " " + ret + " row(s) affected");
                        }
                    }
                    catch (Exception e)
                    {
                        _swLogOutput.WriteLine("SQL Line Failed: " + sql);
                        _swLogOutput.WriteLine(e.Message);
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Same steps as RunUpdateScript for the X2 script; its result is not checked by UpdateDB.
        /// </summary>
        private bool RunUpdate_X2_Script(SQLiteConnection sqlCon)
        {
            int ret;
            Regex splitter = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string[] statements = splitter.Split(Resources.JalreVelDatasql_X2);
            SQLiteCommand command = sqlCon.CreateCommand();
            command.Connection = sqlCon;
            bool bRet = true;
            foreach (string sql in statements)
            {
                if (sql.Length > 0)
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    try
                    {
                        ret = command.ExecuteNonQuery();
                        if (ret > 0)
                        {
                            _swLogOutput.WriteLine(sql + " " + ret + " row(s) affected");
                        }
                    }
                    catch (Exception e)
                    {
                        _swLogOutput.WriteLine("SQL Line Failed: " + sql);
                        _swLogOutput.WriteLine(e.Message);
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Same steps as RunUpdateScript for the X3 script; its result is not checked by UpdateDB.
        /// </summary>
        private bool RunUpdate_X3_Script(SQLiteConnection sqlCon)
        {
            int ret;
            Regex splitter = new Regex("^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string[] statements = splitter.Split(Resources.JalreVelDatasql_X3);
            SQLiteCommand command = sqlCon.CreateCommand();
            command.Connection = sqlCon;
            bool bRet = true;
            foreach (string sql in statements)
            {
                if (sql.Length > 0)
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;
                    try
                    {
                        ret = command.ExecuteNonQuery();
                        if (ret > 0)
                        {
                            _swLogOutput.WriteLine(sql + " " + ret + " row(s) affected");
                        }
                    }
                    catch (Exception e)
                    {
                        _swLogOutput.WriteLine("SQL Line Failed: " + sql);
                        _swLogOutput.WriteLine(e.Message);
                        bRet = false;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Creates an empty database file at _DBFile; Install calls it only when that file does not
        /// exist yet.
        /// </summary>
        private bool CreateDB()
        {
            bool result = false;
            try
            {
                SQLiteConnection.CreateFile(_DBFile);
                result = true;
            }
            catch (SQLiteException e)
            {
                _swLogOutput.WriteLine(e.Message);
                MessageBox.Show(e.Message + "\r\nCreate File " + _DBFile, "Sql Exception");
            }
            return result;
        }

        private bool UpdateDB()
        {
            SQLiteConnection sqlCon = null;
            try
            {
                // Opens a connection such as "Data Source=<folder>\JalreVelDataLite.db;..." built
                // from _DBFile.
                sqlCon = new SQLiteConnection(String.Format(DB_CON_STR, _DBFile));
                sqlCon.Open();

                // The scripts run in this fixed order over one open connection, and only the main
                // script's result becomes the return value.
                bool bRet = RunUpdateScript(sqlCon);
                RunUpdate_HandleSerialNumber_Script(sqlCon);
                RunUpdate_PullDuration_Script(sqlCon);
                RunUpdate_TorqueSource_Script(sqlCon);
                RunUpdate_MotorTorque_Script(sqlCon);
                RunUpdate_X2_Script(sqlCon);
                RunUpdate_X3_Script(sqlCon);

                return bRet;
            }
            catch (SQLiteException e)
            {
                _swLogOutput.WriteLine(e.Message);
                MessageBox.Show(e.Message, "UpdateDB Sql Exception");
                return false;
            }
            finally
            {
                // Runs after the return as well as after the catch, so the connection is closed on
                // both paths.
                if (sqlCon != null) sqlCon.Close();
            }
        }

        /// <summary>
        /// Expects baseFilePath to end with a separator, because the path is built by
        /// concatenation.
        /// </summary>
        private void BackupFile(string baseFilePath, string fileName)
        {
            if (File.Exists(baseFilePath + fileName))
            {
                // The copy is named BACKUP_ plus a year-month-day_hour-minute-second stamp and an
                // underscore before the file name; with overwrite false, a second backup within
                // the same second throws an IOException.
                File.Copy(baseFilePath + fileName, baseFilePath + "BACKUP_" + DateTime.Now.ToString("yyMMdd_HHmmss_") + fileName, false);
            }
        }

        /// <summary>
        /// Copies the top-level files of fromPath into toPath; subfolders are not visited, and
        /// toPath must already exist.
        /// </summary>
        public void CopyOldFiles(string fromPath, string toPath)
        {
            if (Directory.Exists(fromPath))
            {
                try
                {
                    string[] fromFiles = Directory.GetFiles(fromPath);
                    foreach (string fromFile in fromFiles)
                    {
                        string shortFile = System.IO.Path.GetFileName(fromFile);
                        // A file already present in toPath is never overwritten, so a database the
                        // user already has is kept and later upgraded.
                        if (!File.Exists(System.IO.Path.Combine(toPath, shortFile)))
                        {
                            File.Copy(fromFile, System.IO.Path.Combine(toPath, shortFile));
                        }
                    }

	            }
	            catch
	            {
	                // A shipped file that cannot be copied fails the install.
	                throw;
	            }
            }
        }

        private bool CloneDb()
        {
            bool result = false;
            // The second constructor argument is not stored by DbCloner, so only the SQLite
            // connection string is used.
            DbCloner clone = new DbCloner(String.Format(DB_CON_STR, _DBFile), "");
            clone.Clone();

            return result;
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            string appDataPath;
            string srcDb;
            bool ok = false;
            try
            {
                base.Install(stateSaver);
                
                // TargetDir is joined by concatenation, so it must end with a separator; if the
                // parameter is absent, calling ToString throws and the catch below reports it.
                srcDb = Context.Parameters["TargetDir"].ToString() + "Database\\";
                appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Example Instruments Inc\\JalreVel Touch Data Logger\\Database");
                // The trailing separator lets BackupFile and the log and database paths be built
                // by plain concatenation.
                appDataPath += "\\";
                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }
                // Must run after the folder is created, because CopyOldFiles does not create
                // toPath.
                CopyOldFiles(srcDb, appDataPath);

                // FileMode.Create truncates the log, so it only holds the current install's
                // output.
                fs = new FileStream(appDataPath + "DBUpdate.txt", FileMode.Create, FileAccess.Write);
                _swLogOutput = new StreamWriter(fs);
                

                _DBFile = appDataPath + DB_FILE_NAME;
                // The backup is taken before any create or update, so an upgrade starts from a
                // saved copy.
                BackupFile(appDataPath, DB_FILE_NAME);
                
                if (!File.Exists(_DBFile))
                {
                    if (!CreateDB())
                    {
                        // Returning here leaves ok false, so the finally block still closes the
                        // log and rolls back.
                        return;
                    }
                }
                if (UpdateDB())
                {
                    ok = true;
                }
                else
                {
                    MessageBox.Show("Error updating database, install may not be complete");
                }
            }
            catch (Exception ex)
            {
                if (stateSaver != null)
                {
                    // Concatenating stateSaver shows its ToString text in the message.
                    MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace + "\r\n" + stateSaver, "Caught Exception");
                }
                else
                {
                    MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace + "\r\n", "Caught Exception");
                }
            }
            finally
            {
                // Closing the writer flushes the log and also closes the underlying fs stream.
                if (_swLogOutput != null) _swLogOutput.Close();
                // Every path that does not reach ok = true rolls back: a create failure, an update
                // failure or an exception. After an update failure the user sees two messages.
                // The host is told of the failure too, so it does not take the install as done.
                if (!ok)
                {
                    MessageBox.Show("Error in setup, install may not be complete");
                    base.Rollback(stateSaver);
                    throw new InstallException("Error in setup, install may not be complete");
                }
            }
        }
        /// <summary>
        /// Adds nothing to the base uninstall; no code here removes the database, its backups or
        /// the copied files.
        /// </summary>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
        }
    }

    /// <summary>
    /// Reads a SQLite database through the connection string it is given.
    /// </summary>
    class DbCloner
    {
        private SQLiteConnection _conLite = null;
        private string _constrLite;
        private SqlConnection _conSql = null;

        /// <summary>
        /// Only constrLite is kept; constrSql is not stored.
        /// </summary>
        public DbCloner(string constrLite, string constrSql)
        {
            _constrLite = constrLite;
        }

        public bool Clone()
        {
            bool result = false;

            // The using block closes and disposes the connection when reading ends or throws.
            using (_conLite = new SQLiteConnection(_constrLite))
	        {
                _conLite.Open();


                result = CloneTable("ToolTable", new List<String>());
	        }

            return result;
        }

        /// <summary>
        /// The table name is joined into the SQL text, so it must be a plain table name; result
        /// stays false after the read.
        /// </summary>
        private bool CloneTable(string tableName, List<String> paramNames)
        {
            bool result = false;

            using (SQLiteCommand cmd = new SQLiteCommand("select * from " + tableName, _conLite))
            {
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    // Visits every row and every column index of that row, but reads no values
                    // from them.
                    while (rdr.Read())
                    {
                        for (int i = 0; i < rdr.FieldCount; i++)
                        {

                        }
                    }
                }
            }

            return result;
        }
    }
}
