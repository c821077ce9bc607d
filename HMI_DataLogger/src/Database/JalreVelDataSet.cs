/*
 * Holds in memory the rows read from the SQLite database, one typed DataTable per table or view,
 * each declaring its columns in its constructor through AddColumns. The set's constructor builds
 * three tables once and registers them under their table names. BoltLogsDataTable is not
 * registered, so its instances stand alone. The adapters fill these tables by column name, so a
 * column name that differs from what a query returns makes the fill add a new column instead.
 */
using System;
using System.Data;

namespace HMI_DataLogger.Database
{
    /// <summary>
    /// The tables of JalreVelDataLite.db that the program shows; the adapters in
    /// JalreVelDataSetTableAdapters fill them. No relations are set, so clearing ToolTable never
    /// waits on its logs.
    /// </summary>
    public class JalreVelDataSet : DataSet
    {
        public JalreVelDataSet()
        {
            DataSetName = "JalreVelDataSet";
            ToolTable = new ToolTableDataTable();
            BoltLogCollection = new BoltLogCollectionDataTable();
            Torque_Result = new Torque_ResultDataTable();
            // Tables.Add throws DuplicateNameException on a name already in the set, so each table
            // keeps its own TableName. The add order makes ToolTable Tables[0], BoltLogCollection
            // Tables[1] and Torque_Result Tables[2].
            Tables.Add(ToolTable);
            Tables.Add(BoltLogCollection);
            Tables.Add(Torque_Result);
        }

        /// <summary>
        /// Set only in the constructor, so a refill changes the rows but never the instance these
        /// properties return.
        /// </summary>
        public ToolTableDataTable ToolTable { get; private set; }
        public BoltLogCollectionDataTable BoltLogCollection { get; private set; }
        public Torque_ResultDataTable Torque_Result { get; private set; }

        /// <summary>
        /// Adds the named columns of one type to a table.
        /// </summary>
        private static void AddColumns(DataTable table, Type type, params string[] names)
        {
            // Columns are added in argument order, so the sequence of calls fixes the column
            // order. A name the table already has makes Columns.Add throw DuplicateNameException.
            foreach (string name in names)
            {
                table.Columns.Add(name, type);
            }
        }

        public class ToolTableDataTable : TypedTableBase<ToolTableRow>
        {
            public ToolTableDataTable()
            {
                TableName = "ToolTable";
                AddColumns(this, typeof(string), "SerialNumber");
                AddColumns(this, typeof(int), "ToolType");
                AddColumns(this, typeof(string), "Description");
            }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes each row of this table a
            /// ToolTableRow. An index at or past Rows.Count throws IndexOutOfRangeException.
            /// </summary>
            public ToolTableRow this[int index] { get { return (ToolTableRow)Rows[index]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ToolTableRow(builder); }
            protected override Type GetRowType() { return typeof(ToolTableRow); }
        }

        public class ToolTableRow : DataRow
        {
            internal ToolTableRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A NULL Description reads as DBNull.Value, and the string cast then throws
            /// InvalidCastException. The same holds for both getters of BoltLogCollectionRow.
            /// </summary>
            public string Description { get { return (string)this["Description"]; } }
        }

        public class BoltLogCollectionDataTable : TypedTableBase<BoltLogCollectionRow>
        {
            public BoltLogCollectionDataTable()
            {
                TableName = "BoltLogCollection";
                AddColumns(this, typeof(int), "BoltLogCollectionID");
                AddColumns(this, typeof(string), "LogFileName", "ToolSerialNumber", "Description");
                AddColumns(this, typeof(int), "FileSize");
                AddColumns(this, typeof(bool), "IsBatch", "BatchComplete", "Closed");
            }

            public BoltLogCollectionRow this[int index] { get { return (BoltLogCollectionRow)Rows[index]; } }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoltLogCollectionRow(builder); }
            protected override Type GetRowType() { return typeof(BoltLogCollectionRow); }
        }

        public class BoltLogCollectionRow : DataRow
        {
            internal BoltLogCollectionRow(DataRowBuilder builder) : base(builder) { }

            public string ToolSerialNumber { get { return (string)this["ToolSerialNumber"]; } }
            public string Description { get { return (string)this["Description"]; } }
        }

        /// <summary>
        /// Not added to the set, so each instance stands alone; GetDataByLogFile returns a new one
        /// on each call.
        /// </summary>
        public class BoltLogsDataTable : TypedTableBase<BoltLogsRow>
        {
            public BoltLogsDataTable()
            {
                TableName = "BoltLogs";
                AddColumns(this, typeof(int), "ID", "ActualTorque", "ActualAngle", "ActualAngleTorque");
                AddColumns(this, typeof(byte), "Units");
                AddColumns(this, typeof(string), "Status");
                AddColumns(this, typeof(int), "BoltLogCollectionID", "SetValuesID", "BoltNum");
                AddColumns(this, typeof(DateTime), "TimeStamp");
                AddColumns(this, typeof(string), "Worker");
                AddColumns(this, typeof(int), "ActualBoltNum");
                AddColumns(this, typeof(string), "HandleSerialNumber", "PullDuration", "TorqueSource");
                AddColumns(this, typeof(int), "MotorTorque");
                AddColumns(this, typeof(string), "X2", "X3");
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoltLogsRow(builder); }
            protected override Type GetRowType() { return typeof(BoltLogsRow); }
        }

        public class BoltLogsRow : DataRow
        {
            internal BoltLogsRow(DataRowBuilder builder) : base(builder) { }
        }

        /// <summary>
        /// Rows of the read-only "Torque Result" view, one per bolt with its set values, unit name
        /// and result text.
        /// </summary>
        public class Torque_ResultDataTable : TypedTableBase<DataRow>
        {
            /// <summary>
            /// There is no NewRowFromBuilder override here, so rows are plain DataRow objects read
            /// by name, for example row["Result"]. The table name keeps the view's space, so
            /// Tables["Torque Result"] finds it.
            /// </summary>
            public Torque_ResultDataTable()
            {
                TableName = "Torque Result";
                AddColumns(this, typeof(int), "BoltNum");
                AddColumns(this, typeof(DateTime), "Timestamp");
                AddColumns(this, typeof(int), "ActualBoltNum");
                AddColumns(this, typeof(string), "Result");
                AddColumns(this, typeof(int), "SetTorque", "ActualTorque", "MotorTorque");
                AddColumns(this, typeof(string), "Units");
                AddColumns(this, typeof(int), "SetAngle", "ActualAngle", "ActualAngleTorque");
                AddColumns(this, typeof(string), "Worker", "HandleSerialNumber", "PullDuration", "TorqueSource", "X2", "X3");
                AddColumns(this, typeof(int), "BoltLogCollectionID");
            }

            /// <summary>
            /// Same as Rows.Count, so rows marked Deleted but not yet accepted are still counted.
            /// </summary>
            public int Count { get { return Rows.Count; } }
        }
    }
}
