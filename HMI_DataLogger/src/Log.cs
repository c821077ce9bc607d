/*
 * Holds one tool's log, parsed from a newline-separated text block, and copies it into the
 * database through typed table adapters. PopulateFromLocalData must run first: it fills the header
 * fields, an optional batch header and the bolt list, and sets the flag UpdateDatabase checks.
 * UpdateDatabase then makes sure the tool and log rows exist, possibly asking the user for
 * descriptions, loads the bolt rows already stored for this log, inserts the missing bolts and
 * finally records the log size. The static Close marks a stored log as closed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.Odbc;
using HMI_DataLogger.Database;
using HMI_DataLogger.Database.JalreVelDataSetTableAdapters;
using SolroVia;

namespace HMI_DataLogger
{
    internal class Log
    {
        public String LogFile { get; private set; }
        public UInt32 LogSize { get; private set; }
        public String SerialNumber { get; set; }
        public String Creator { get; private set; }
        public Boolean IsBatch { get; private set; }
        public Boolean BatchComplete { get; private set; }

        public UInt16 AATMax { get; private set; }
        public UInt16 AATMin { get; private set; }
        public UInt16 NumBolts { get; private set; }
        public UInt16 BatchTarget { get; private set; }
        public UInt16 BatchUnits { get; private set; }
        public UInt16 BatchAngle { get; private set; }
        public string BatchApp { get; private set; }
        public string BatchPreset { get; private set; }

        /// <summary>
        /// Replaced with a new form before each dialog, so no text carries over between prompts.
        /// </summary>
        private DescriptionForm UserDescriptionForm;
        private List<BoltLog> Bolts { get; set; }
        private Boolean Populated { get; set; }

        private ToolTableTableAdapter ToolAdapter { get; set; }
        private BoltLogCollectionTableAdapter LogAdapter { get; set; }
        private SetValuesTableAdapter SetValuesAdapter { get; set; }
        private BoltLogsTableAdapter BoltsAdapter { get; set; }
        /// <summary>
        /// Bolt rows already stored for this log; filled by LoadExistingBoltsData and read by
        /// BoltExistsInDB, so it must be loaded before that check.
        /// </summary>
        private JalreVelDataSet.BoltLogsDataTable BoltsDataTable { get; set; }

        public Log()
        {
            Bolts = new List<BoltLog>();
            Populated = false;
            ToolAdapter = new ToolTableTableAdapter();
            LogAdapter = new BoltLogCollectionTableAdapter();
            SetValuesAdapter = new SetValuesTableAdapter();
            BoltsAdapter = new BoltLogsTableAdapter();
            BoltsDataTable = new JalreVelDataSet.BoltLogsDataTable();
            UserDescriptionForm = new DescriptionForm();
            IsBatch = false;
            BatchComplete = false;
        }

        private Boolean ToolExistsInDB()
        {
            object result = ToolAdapter.ToolExists(SerialNumber);

            // The scalar comes back boxed as a long; null or zero both mean the serial number is
            // unknown.
            if (result != null && (long)result > 0)
            {
                return true;
            }

            return false;
        }

        private Boolean AddToolToDB()
        {
            try
            {
                UserDescriptionForm = new DescriptionForm();

                if (UserDescriptionForm.ShowDialog("E-ZALNOMEX (" + SerialNumber + ")", "tool", "The current E-ZALNOMEX does not exist in the database", "", true) == DialogResult.OK)
                {
                    if (UserDescriptionForm.Description.Trim().Length > 0)
                    {
                        // A blank description falls back to the serial number so the tool row
                        // still gets a name.
                        ToolAdapter.Insert(SerialNumber, 0, UserDescriptionForm.Description);
                    }
                    else
                    {
                        ToolAdapter.Insert(SerialNumber, 0, SerialNumber);
                    }
                    return true;
                }
                else
                {
                    MsgBox.Show("Database update cancelled", MessageBoxButtons.OK);
                }
                return false;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
                return false;
            }
        }

        private Boolean LogExistsInDB(out int logID)
        {
            // A null scalar means no row for this serial number and file name; otherwise the
            // scalar is the log's ID, narrowed from long to int.
            object result = LogAdapter.LogExists(SerialNumber, LogFile);

            if (result == null)
            {
                logID = 0;
                return false;
            }
            else
            {
                logID = (int)(long)result;
                return true;
            }
        }

        private String GenerateBatchDescription()
        {
            StringBuilder description;
            String unitString;
            UnitStringsTableAdapter unitStringAdapter = new UnitStringsTableAdapter();

            unitString = unitStringAdapter.GetUnitName((Byte)BatchUnits);

            description = new StringBuilder();

            description.AppendFormat("{0}\r\n{1}\r\n", BatchApp, BatchPreset);
            // For example 4 bolts at target 250 with angle 30 gives "4 Bolts @ 250 <unit>, 30
            // Degrees"; one bolt drops the plural s and a zero angle drops the degrees part.
            description.AppendFormat("{0} Bolt{1} @ {2} {3}", NumBolts, (NumBolts != 1 ? "s" : ""), BatchTarget, unitString);

            if (BatchAngle > 0)
            {
                description.AppendFormat(", {0} Degrees", BatchAngle);
            }
            description.AppendLine();

            // The limits line is left out only when the range is the whole UInt16 span, minimum 0
            // and maximum 0xFFFF.
            if ((AATMax != 0xFFFF) || (AATMin != 0x0000))
            {
                description.AppendFormat("{0} {2} < Final Actual < {1} {2}\r\n", AATMin, AATMax, unitString);
            }

            description.AppendLine();
            description.AppendFormat("Created by {0}\r\n", Creator);

            return description.ToString();
        }

        /// <summary>
        /// skipAll is shared across calls by reference: once the user picks Ignore, later logs are
        /// added without a dialog, keeping the generated batch text or an empty description. The
        /// log where Ignore was chosen is still added, with whatever text the form holds.
        /// </summary>
        private Boolean AddLogToDB(out int logID, ref Boolean skipAll)
        {
            String description;

            DialogResult result = DialogResult.Abort;

            try
            {
                UserDescriptionForm = new DescriptionForm();

                if (IsBatch)
                {
                    description = GenerateBatchDescription();
                }
                else
                {
                    description = "";
                }

                if (skipAll == false)
                {
                    result = UserDescriptionForm.ShowDialog("LogFile (" + LogFile + ")", "logfile", "The current log does not exist in the database", description, true, true);

                    if (result == DialogResult.Ignore)
                    {
                        skipAll = true;
                    }

                    description = UserDescriptionForm.Description;
                }

                // When the dialog is skipped, result stays Abort, so skipAll alone lets the insert
                // go ahead.
                if (skipAll || (result == DialogResult.OK))
                {
                    // The new log starts with size 0; UpdateDatabase writes the real size after
                    // its bolts are stored.
                    logID = (int)(long)LogAdapter.AddNewLog(LogFile, SerialNumber, description, 0, this.IsBatch, this.BatchComplete);

                    return true;
                }
                else
                {
                    MsgBox.Show("Database update cancelled", MessageBoxButtons.OK);
                    logID = 0;
                }

                return false;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
                logID = 0;
                return false;
            }
        }

        private Boolean SetValuesExistsInDB(UInt16 setTorque, UInt16 setAngle, out int valuesID)
        {
            object result = SetValuesAdapter.SetValuesExists(setTorque, setAngle);

            if (result != null)
            {
                valuesID = (int)(long)result;
                return true;
            }

            valuesID = 0;
            return false;
        }

        private Boolean AddSetValuesToDB(UInt16 setTorque, UInt16 setAngle, out int valuesID)
        {
            try
            {
                valuesID = (int)(long)SetValuesAdapter.AddNewSetValues(setTorque, setAngle);
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
                valuesID = 0;
                return false;
            }
        }

        private Boolean BoltExistsInDB(int idx)
        {
            // Linear scan of the loaded rows, comparing idx with each row's BoltNum column.
            foreach (JalreVelDataSet.BoltLogsRow row in BoltsDataTable)
            {
                if (idx == (int)row["BoltNum"])
                {
                    return true;
                }
            }

            return false;
        }

        private Boolean AddBoltToDB(BoltLog bolt, int recordNum, int logID, int boltNum)
        {
            try
            {
                int setValueID;

                // Reuses an existing row for this torque and angle pair and adds one only when
                // none is found.
                if (!SetValuesExistsInDB(bolt.SetTorque, bolt.SetAngle, out setValueID))
                {
                    AddSetValuesToDB(bolt.SetTorque, bolt.SetAngle, out setValueID);
                }

                try
                {
                    BoltsAdapter.Insert(bolt.ActualTorque, bolt.ActualAngle, bolt.ActualAngleTorque, (byte)bolt.Units, bolt.Status, logID, setValueID, recordNum, bolt.TimeStamp, bolt.WorkerID, boltNum, bolt.HandleSerialNumber, bolt.PullDuration, bolt.TorqueSource, bolt.MotorTorque, bolt.X2, bolt.X3);
                }
                catch (Exception)
                {
                    // If the first insert throws, the same row is retried with units 0 and status
                    // "U"; a failure here reaches the outer catch and returns false.
                    BoltsAdapter.Insert(bolt.ActualTorque, bolt.ActualAngle, bolt.ActualAngleTorque, 0, "U", logID, setValueID, recordNum, bolt.TimeStamp, bolt.WorkerID, boltNum, bolt.HandleSerialNumber, bolt.PullDuration, bolt.TorqueSource, bolt.MotorTorque, bolt.X2, bolt.X3);
                }

                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
                return false;
            }
        }

        private Boolean UpdateLogSize()
        {
            try
            {
                LogAdapter.UpdateLogSize((int)LogSize, SerialNumber, LogFile);
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
                return false;
            }
        }

        public Boolean LoadExistingBoltsData(out int nextBoltNum)
        {
            nextBoltNum = 1; // Always one on first record

            try
            {
                BoltsDataTable = BoltsAdapter.GetDataByLogFile(SerialNumber, LogFile);

                if (BoltsDataTable.Rows.Count > 0)
                {
                    // Get the last index
                    JalreVelDataSet.BoltLogsRow row = (JalreVelDataSet.BoltLogsRow)BoltsDataTable.Rows[BoltsDataTable.Rows.Count - 1];
                    // Takes the BoltNum of the last loaded row, so it relies on the row order from
                    // GetDataByLogFile; a last BoltNum of 12 gives 13.
                    nextBoltNum = (int)row["BoltNum"] + 1;
                }

                return true;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// skipDescription is passed through to AddLogToDB so a choice to skip log descriptions
        /// lasts over several calls. Each step returns false at the first failure, leaving rows
        /// already written in place.
        /// </summary>
        public Boolean UpdateDatabase(ref Boolean skipDescription)
        {
            // Make sure the local data is populated
            if (Populated == false)
            {
                return false;
            }

            // Make sure the current E-ZALNOMEX exists in the database
            if (!ToolExistsInDB())
            {
                if (!AddToolToDB())
                {
                    return false;
                }
            }

            // Make sure the current log exists in the database
            int logID;

            // The log ID found or created here is written into each bolt row below.
            if (!LogExistsInDB(out logID))
            {
                if (!AddLogToDB(out logID, ref skipDescription))
                {
                    return false;
                }
            }

            // Get our starting log ID index (if not starting from the beginning)
            int nextBoltNum;

            if (!LoadExistingBoltsData(out nextBoltNum))
            {
                return false;
            }

            // Add the necessary bolts to the db
            int tempBoltNum;

            for (int boltIdx = 0; boltIdx < Bolts.Count; boltIdx++)
            {
                // Bolts are matched by their 1-based position in the list against the BoltNum
                // column, so position 3 is skipped when a stored row has BoltNum 3.
                if (!BoltExistsInDB(boltIdx + 1))
                {
                    // Batch bolts keep their own bolt number; other logs store -1 as the bolt
                    // number.
                    if (IsBatch)
                    {
                        tempBoltNum = Bolts[boltIdx].BoltNum;
                    }
                    else
                    {
                        tempBoltNum = -1;
                    }
                    // A bolt that fails to store fails the log, so its size is not updated and a
                    // later import retries it.
                    if (!AddBoltToDB(Bolts[boltIdx], nextBoltNum, logID, tempBoltNum))
                    {
                        return false;
                    }
                    // The record number advances only for bolts actually inserted, continuing on
                    // from the last stored one.
                    nextBoltNum++;
                }
            }

            // Update the log size
            if (!UpdateLogSize())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Token positions in a batch header line after splitting on spaces; START_CHAR is the
        /// leading "=" token.
        /// </summary>
        private enum BATCH_FIELDS
        {
            START_CHAR = 0,
            UNITS,
            TORQUE,
            ANGLE,
            AAT_MIN,
            AAT_MAX,
            BOLTS,
            APP,
            PRESET,
            UNUSED_1,
            UNUSED_2,
            UNUSED_3,
            UNUSED_4,
            UNUSED_5,
            UNUSED_6,
            CREATOR
        }

        private Boolean IsBatchInfo(String batchLine)
        {
            if (batchLine.StartsWith("= "))
            {
                // Besides the "= " prefix, the line must have one of exactly two lengths.
                if ((batchLine.Length == 103) || (batchLine.Length == 126))
                {
                    return true;
                }
            }

            return false;
        }

        private void GetAppDetails(List<ApplicationFile> apps, UInt16 appNum, UInt16 presetNum)
        {
            BatchApp = "";
            BatchPreset = "";

            if (apps != null)
            {
                foreach (ApplicationFile app in apps)
                {
                    // Matches file names such as App007.app for appNum 7, ignoring case; if
                    // several match, the last one wins.
                    if (String.Compare(app.FileName, String.Format("App{0}.app", appNum.ToString("000")), true) == 0)
                    {
                        // TrimEnd and TrimStart with an empty character array trim white space.
                        BatchApp = app.DescriptionLine1.TrimEnd(new char[] { }) + " " + app.DescriptionLine2.TrimStart(new char[] { });

                        // presetNum is zero-based here; an index past the app's preset list falls
                        // back to a numbered name, so 255 gives "Preset 256".
                        if (presetNum < app.Presets.Count)
                        {
                            BatchPreset = app.Presets[presetNum].DescriptionLine1.TrimEnd(new char[] { }) + " " + app.Presets[presetNum].DescriptionLine2;
                        }
                        else
                        {
                            BatchPreset = "Preset " + (presetNum + 1).ToString();
                        }
                    }
                }
            }

            // Fallbacks used when no application file matched, or apps was null.
            if (BatchApp.Length == 0)
            {
                BatchApp = "App " + appNum.ToString();
            }

            if (BatchPreset.Length == 0)
            {
                BatchPreset = "Preset " + (presetNum + 1).ToString();
            }
        }

        private Boolean ParseBatchInfo(String batchLine, List<ApplicationFile> apps)
        {
            Boolean result = false;

            char[] delimiters = { ' ' };

            String[] values = batchLine.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            // Needs at least 17 tokens, each field from UNITS to UNUSED_6 exactly five characters
            // long, and a creator of at most 15 characters.
            if (values.Length >= 17)
            {
                result = true;

                for (int valueIdx = (int)BATCH_FIELDS.UNITS; valueIdx <= (int)BATCH_FIELDS.UNUSED_6; valueIdx++)
                {
                    if (values[valueIdx].Length != 5 /* length of all values */)
                    {
                        result = false;
                    }
                }

                if (values[(int)BATCH_FIELDS.CREATOR].Length > 15)
                {
                    result = false;
                }

                if (result)
                {
                    // IsBatch is set once the shape checks pass, before any conversion, so it
                    // stays true even if a conversion below throws and the method returns false.
                    IsBatch = true;
                    result = false;

                    try
                    {
                        Creator = values[(int)BATCH_FIELDS.CREATOR];
                        // Convert.ToUInt16 throws on non-numeric text or values above 65535; the
                        // empty catch turns that into a false result.
                        NumBolts = Convert.ToUInt16(values[(int)BATCH_FIELDS.BOLTS]);
                        AATMax = Convert.ToUInt16(values[(int)BATCH_FIELDS.AAT_MAX]);
                        AATMin = Convert.ToUInt16(values[(int)BATCH_FIELDS.AAT_MIN]);
                        BatchTarget = Convert.ToUInt16(values[(int)BATCH_FIELDS.TORQUE]);
                        BatchAngle = Convert.ToUInt16(values[(int)BATCH_FIELDS.ANGLE]);
                        BatchUnits = Convert.ToUInt16(values[(int)BATCH_FIELDS.UNITS]);

                        UInt16 appNum = Convert.ToUInt16(values[(int)BATCH_FIELDS.APP]);
                        UInt16 presetNum = Convert.ToUInt16(values[(int)BATCH_FIELDS.PRESET]);

                        // The preset number from the line is 1-based and becomes 0-based; a 0
                        // becomes 255.
                        if (presetNum > 0)
                        {
                            presetNum--;
                        }
                        else
                        {
                            presetNum = 255;
                        }

                        GetAppDetails(apps, appNum, presetNum);

                        result = true;
                    }
                    catch
                    {
                    }
                }
            }

            return result;
        }

        public Boolean PopulateFromLocalData(String logData, List<ApplicationFile> applications)
        {
            String[] values;
            String[] newlines = { "\r\n", "\n" };

            // Blank lines are dropped, so the first three non-empty lines are the file name,
            // serial number and size. Fewer lines, or a size UInt32.Parse rejects, throw out of
            // this method.
            values = logData.Split(newlines, StringSplitOptions.RemoveEmptyEntries);
            int valueIdx = 0;

            LogFile = values[valueIdx++];
            SerialNumber = values[valueIdx++];
            LogSize = UInt32.Parse(values[valueIdx++]);

            Boolean result = true;

            // A batch header is optional and, when present, is the fourth non-empty line; every
            // line after the header lines is treated as a bolt.
            if ((values.Length > valueIdx) && IsBatchInfo(values[valueIdx]))
            {
                result = ParseBatchInfo(values[valueIdx++], applications);

                // The .btc extension, in any case, marks the batch as complete.
                if (LogFile.EndsWith(".btc", StringComparison.CurrentCultureIgnoreCase))
                {
                    this.BatchComplete = true;
                }
                else
                {
                    this.BatchComplete = false;
                }
            }

            for (int i = valueIdx; i < values.Length; i++)
            {
                String boltLine = values[i];
                // Bolts are built after the header is parsed, since each one is told whether the
                // log is a batch.
                BoltLog bolt = new BoltLog(this.IsBatch);

                if (bolt.PopulateFromLocalData(boltLine))
                {
                    Bolts.Add(bolt);
                }
                else
                {
                    // A bad bolt line is skipped but makes the whole result false; Populated is
                    // still set below.
                    result = false;
                }
            }

            Populated = true;
            return result;
        }

        public static Boolean Close(String toolSerialNumber, String logFileName)
        {
            BoltLogCollectionTableAdapter logAdapter = new BoltLogCollectionTableAdapter();

            // Returns false when no log row exists for this tool and file name.
            object result = logAdapter.LogExists(toolSerialNumber, logFileName);

            if (result == null)
            {
                return false;
            }
            else
            {
                int logID = (int)(long)result;
            }

            Boolean close = false;

            try
            {
                // The closed marker text is the file name followed by the current local time; hh
                // in the format gives a 12-hour clock.
                logAdapter.UpdateClosed(true, "CLOSED " + logFileName + DateTime.Now.ToString(" yyyy/MM/dd hh:mm:ss"), toolSerialNumber, logFileName);
                close = true;
            }
            catch (Exception ex)
            {
                MsgBox.Show(ex.Message);
            }

            return close;
        }
    }
}
