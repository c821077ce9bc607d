/*
 * Reads and writes the SQLite database for the rest of the program. Every adapter method hands a
 * SQL text and its values to Sql, which opens a fresh connection from
 * Settings.Default.JalreVelDataConnectionString and turns foreign-key checks on for it. Sql then
 * binds the values as @p0, @p1, ... and disposes the connection when the call ends. Nothing stays
 * open between calls, so a last_insert_rowid query has to share one command with its INSERT. Fill
 * methods load rows into JalreVelDataSet's typed tables, Scalar returns one value as object, and
 * Execute returns the affected row count.
 */
using System;
using System.Data;
using System.Data.SQLite;
using HMI_DataLogger.Properties;

namespace HMI_DataLogger.Database.JalreVelDataSetTableAdapters
{
    /// <summary>
    /// Runs one statement on a new connection to the settings' database. Values are passed as
    /// the parameters @p0, @p1, ... in order.
    /// </summary>
    internal static class Sql
    {
        private static SQLiteConnection Open()
        {
            SQLiteConnection connection = new SQLiteConnection(Settings.Default.JalreVelDataConnectionString);
            connection.Open();
            // A bolt whose units or status the lookup tables lack must fail to insert (Log.cs then
            // stores it as units 0, status "U"); Debian's libsqlite3 leaves this check off.
            new SQLiteCommand("PRAGMA foreign_keys = ON", connection).ExecuteNonQuery();
            return connection;
        }

        private static SQLiteCommand Command(SQLiteConnection connection, string text, object[] values)
        {
            SQLiteCommand command = new SQLiteCommand(text, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        public static int Fill(DataTable table, bool clearBeforeFill, string text, params object[] values)
        {
            // The table is emptied before the connection opens, so a failing open or query leaves
            // it empty rather than holding its old rows. Without clearing, rows are appended, and
            // since these tables have no primary key, filling twice with one query doubles them.
            if (clearBeforeFill)
            {
                table.Clear();
            }
            using (SQLiteConnection connection = Open())
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command(connection, text, values)))
            {
                return adapter.Fill(table);
            }
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row or it holds NULL.
        /// </summary>
        public static object Scalar(string text, params object[] values)
        {
            using (SQLiteConnection connection = Open())
            {
                object result = Command(connection, text, values).ExecuteScalar();
                return (result == DBNull.Value) ? null : result;
            }
        }

        public static int Execute(string text, params object[] values)
        {
            using (SQLiteConnection connection = Open())
            {
                return Command(connection, text, values).ExecuteNonQuery();
            }
        }
    }

    public class ToolTableTableAdapter
    {
        public ToolTableTableAdapter() { ClearBeforeFill = true; }

        /// <summary>
        /// When false, the fill methods add to the rows already in the table instead of replacing
        /// them.
        /// </summary>
        public bool ClearBeforeFill { get; set; }

        public int Fill(JalreVelDataSet.ToolTableDataTable dataTable)
        {
            return Sql.Fill(dataTable, ClearBeforeFill, "SELECT * FROM ToolTable");
        }

        public JalreVelDataSet.ToolTableDataTable GetDataBySerial(string serialNumber)
        {
            JalreVelDataSet.ToolTableDataTable dataTable = new JalreVelDataSet.ToolTableDataTable();
            // Always clears, since the table is new. A serial with no tool gives an empty table,
            // not null.
            Sql.Fill(dataTable, true, "SELECT * FROM ToolTable WHERE SerialNumber = @p0", serialNumber);
            return dataTable;
        }

        /// <summary>
        /// COUNT(*) always yields one row, so the result is never null: it is a boxed count, 0 for
        /// an unknown serial.
        /// </summary>
        public object ToolExists(string serialNumber)
        {
            return Sql.Scalar("SELECT COUNT(*) FROM ToolTable WHERE SerialNumber = @p0", serialNumber);
        }

        /// <summary>
        /// Returns the number of rows inserted, 1 on success; a constraint failure throws from
        /// ExecuteNonQuery rather than returning 0.
        /// </summary>
        public int Insert(string serialNumber, int toolType, string description)
        {
            return Sql.Execute("INSERT INTO ToolTable (SerialNumber, ToolType, Description) VALUES (@p0, @p1, @p2)", serialNumber, toolType, description);
        }
    }

    public class BoltLogCollectionTableAdapter
    {
        public BoltLogCollectionTableAdapter() { ClearBeforeFill = true; }

        public bool ClearBeforeFill { get; set; }

        public int FillByToolSerialNumber(JalreVelDataSet.BoltLogCollectionDataTable dataTable, string toolSerialNumber)
        {
            return Sql.Fill(dataTable, ClearBeforeFill, "SELECT * FROM BoltLogCollection WHERE ToolSerialNumber = @p0", toolSerialNumber);
        }

        public JalreVelDataSet.BoltLogCollectionDataTable GetDataByToolSerialNumber(string toolSerialNumber)
        {
            JalreVelDataSet.BoltLogCollectionDataTable dataTable = new JalreVelDataSet.BoltLogCollectionDataTable();
            FillByToolSerialNumber(dataTable, toolSerialNumber);
            return dataTable;
        }

        public JalreVelDataSet.BoltLogCollectionDataTable GetDataById(int id)
        {
            JalreVelDataSet.BoltLogCollectionDataTable dataTable = new JalreVelDataSet.BoltLogCollectionDataTable();
            Sql.Fill(dataTable, true, "SELECT * FROM BoltLogCollection WHERE BoltLogCollectionID = @p0", id);
            return dataTable;
        }

        public object LogExists(string toolSerialNumber, string logFileName)
        {
            // Returns the log's ID, or null when the tool has no log of that file name. With
            // several matches the first row SQLite returns wins, as there is no ORDER BY.
            return Sql.Scalar("SELECT BoltLogCollectionID FROM BoltLogCollection WHERE ToolSerialNumber = @p0 AND LogFileName = @p1", toolSerialNumber, logFileName);
        }

        public object AddNewLog(string logFileName, string toolSerialNumber, string description, int fileSize, bool isBatch, bool batchComplete)
        {
            // Both statements run on one connection, so last_insert_rowid reads the rowid of this
            // INSERT and the result is the new log's ID. Closed is not in the column list and
            // takes the table's default.
            return Sql.Scalar("INSERT INTO BoltLogCollection (LogFileName, ToolSerialNumber, Description, FileSize, IsBatch, BatchComplete) VALUES (@p0, @p1, @p2, @p3, @p4, @p5); SELECT last_insert_rowid()",
                logFileName, toolSerialNumber, description, fileSize, isBatch, batchComplete);
        }

        public int UpdateLogSize(int fileSize, string toolSerialNumber, string logFileName)
        {
            // Matches by tool and file name rather than ID, so it updates every row with that pair
            // and returns how many, 0 when none match.
            return Sql.Execute("UPDATE BoltLogCollection SET FileSize = @p0 WHERE ToolSerialNumber = @p1 AND LogFileName = @p2", fileSize, toolSerialNumber, logFileName);
        }

        /// <summary>
        /// Renames a closed log, so a later log of the same name on the tool is stored as a new one.
        /// </summary>
        public int UpdateClosed(bool closed, string newLogFileName, string toolSerialNumber, string logFileName)
        {
            // Example: UpdateClosed(true, "A_closed", "S1", "A") closes and renames log A of tool
            // S1. After that, LogExists("S1", "A") returns null when no other row has that pair.
            return Sql.Execute("UPDATE BoltLogCollection SET Closed = @p0, LogFileName = @p1 WHERE ToolSerialNumber = @p2 AND LogFileName = @p3", closed, newLogFileName, toolSerialNumber, logFileName);
        }
    }

    public class BoltLogsTableAdapter
    {
        public int Insert(int actualTorque, int actualAngle, int actualAngleTorque, byte units, string status, int boltLogCollectionID, int setValuesID, int boltNum,
            DateTime timeStamp, string worker, int actualBoltNum, string handleSerialNumber, string pullDuration, string torqueSource, int motorTorque, string x2, string x3)
        {
            // The values bind in argument order to @p0 through @p16, so the column list, the
            // VALUES list and the argument list must change together.
            return Sql.Execute("INSERT INTO BoltLogs (ActualTorque, ActualAngle, ActualAngleTorque, Units, Status, BoltLogCollectionID, SetValuesID, BoltNum, TimeStamp, Worker, ActualBoltNum, HandleSerialNumber, PullDuration, TorqueSource, MotorTorque, X2, X3) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16)",
                actualTorque, actualAngle, actualAngleTorque, units, status, boltLogCollectionID, setValuesID, boltNum, timeStamp, worker, actualBoltNum, handleSerialNumber, pullDuration, torqueSource, motorTorque, x2, x3);
        }

        public JalreVelDataSet.BoltLogsDataTable GetDataByLogFile(string toolSerialNumber, string logFileName)
        {
            JalreVelDataSet.BoltLogsDataTable dataTable = new JalreVelDataSet.BoltLogsDataTable();
            // The join finds the log by tool and file name. Only BoltLogs columns are selected,
            // matching BoltLogsDataTable, and rows come in BoltNum order.
            Sql.Fill(dataTable, true, "SELECT BoltLogs.* FROM BoltLogs JOIN BoltLogCollection ON BoltLogCollection.BoltLogCollectionID = BoltLogs.BoltLogCollectionID " +
                "WHERE BoltLogCollection.ToolSerialNumber = @p0 AND BoltLogCollection.LogFileName = @p1 ORDER BY BoltLogs.BoltNum", toolSerialNumber, logFileName);
            return dataTable;
        }
    }

    public class SetValuesTableAdapter
    {
        public object SetValuesExists(int setTorque, int setAngle)
        {
            // Returns the ID of the torque and angle pair, or null when it is not stored.
            // AddNewSetValues returns a new pair's ID through last_insert_rowid, as AddNewLog
            // does.
            return Sql.Scalar("SELECT ID FROM SetValues WHERE SetTorque = @p0 AND SetAngle = @p1", setTorque, setAngle);
        }

        public object AddNewSetValues(int setTorque, int setAngle)
        {
            return Sql.Scalar("INSERT INTO SetValues (SetTorque, SetAngle) VALUES (@p0, @p1); SELECT last_insert_rowid()", setTorque, setAngle);
        }
    }

    public class UnitStringsTableAdapter
    {
        public string GetUnitName(byte units)
        {
            // Scalar maps a missing unit to null, and casting null to string keeps it null, so an
            // unknown unit gives null.
            return (string)Sql.Scalar("SELECT Name FROM UnitStrings WHERE Units = @p0", units);
        }
    }

    public class ResultStringsTableAdapter
    {
    }

    public class Torque_ResultTableAdapter
    {
        public Torque_ResultTableAdapter() { ClearBeforeFill = true; }

        public bool ClearBeforeFill { get; set; }

        public int FillByBoltLogCollectionID(JalreVelDataSet.Torque_ResultDataTable dataTable, int boltLogCollectionID)
        {
            // The view's name holds a space, so it is bracketed for SQLite; rows come in bolt
            // order.
            return Sql.Fill(dataTable, ClearBeforeFill, "SELECT * FROM [Torque Result] WHERE BoltLogCollectionID = @p0 ORDER BY BoltNum", boltLogCollectionID);
        }
    }

    /// <summary>
    /// Holds one reference per adapter type; it runs no statements itself.
    /// </summary>
    public class TableAdapterManager
    {
        public enum UpdateOrderOption
        {
            InsertUpdateDelete
        }

        public bool BackupDataSetBeforeUpdate { get; set; }
        public UpdateOrderOption UpdateOrder { get; set; }
        public ToolTableTableAdapter ToolTableTableAdapter { get; set; }
        public BoltLogCollectionTableAdapter BoltLogCollectionTableAdapter { get; set; }
        public BoltLogsTableAdapter BoltLogsTableAdapter { get; set; }
        public SetValuesTableAdapter SetValuesTableAdapter { get; set; }
        public UnitStringsTableAdapter UnitStringsTableAdapter { get; set; }
        public ResultStringsTableAdapter ResultStringsTableAdapter { get; set; }
    }
}
