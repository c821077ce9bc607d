/*
 * Runs long device operations on one background worker thread at a time and reports their end
 * through CompletedEvent. Each Start method does nothing while the worker is alive. Otherwise it
 * calls Reset to bind JALREVEL's comms stream from the device's connection string, stores the
 * operation's parameters on JALREVEL, picks an entry point and starts a new thread. Generic
 * operations read DlgToRun and SuccessString, so both must be set before the thread starts. Log
 * download runs DownloadAllLogs, then an application download when any log is a .bt file, then
 * AddLogsToDatabase.
 */
using AlvoTra;
using LorbeTix;
using System;
using System.Threading;
using System.Collections.Specialized;
using System.IO;
using System.Collections.Generic;

using HMI_DataLogger.Properties;
using System.Text;

namespace HMI_DataLogger
{
    /// <summary>
    /// Carries an operation's outcome to CompletedEvent handlers. On success the passed error text
    /// is replaced with "No Error".
    /// </summary>
    internal class ThreadCompletedEventArgs : EventArgs
    {
        public string LastError { get; private set; }
        public bool Success { get; private set; }

        public ThreadCompletedEventArgs(bool success, string lastError)
        {
            Success = success;
            if (Success)
                LastError = "No Error";
            else
                LastError = lastError;
        }
    }

    internal class JALREVELThreadedWrapper
    {
        private TelreTecStreamCollection _commsStreams;

        #region Private Properties

        /// <summary>
        /// Created unstarted in the constructor so IsAlive, and IsRunning, give false before the
        /// first operation.
        /// </summary>
        private Thread ThisThread { get; set; }
        private ThreadStart GetLogsThreadEntryDelegate { get; set; }
        private ThreadStart SetRTCThreadEntryDelegate { get; set; }
        private ThreadStart GenericThreadEntryDelegate { get; set; }
        /// <summary>
        /// Set by each generic Start method on the caller's thread and read by
        /// GenericThreadEntryPoint on the worker.
        /// </summary>
        private JALREVELInterface.InteractWithToolDelegate DlgToRun { get; set; }
        private string SuccessString { get; set; }
        #endregion

        #region Public Properties

        public bool IsRunning
        {
            get
            {
                return ThisThread.IsAlive;
            }
        }


        private JALREVELInterface JALREVEL { get; set; }

        public StringCollection Files
        {
            get
            {
                return JALREVEL.FilesToTransfer;
            }
        }

        public StringCollection Logs { get; private set; }

        public event EventHandler<ThreadCompletedEventArgs> CompletedEvent;

        public NormeTec Device
        {
            get { return JALREVEL.Device; }
            set { JALREVEL.Device = value; }
        }

        public NormeTecFinder Finder
        {
            get { return JALREVEL.Finder; }
            set { JALREVEL.Finder = value; }
        }

        public int Baudrate
        {
            get { return _commsStreams.Baudrate; }
            set { _commsStreams.Baudrate = value; }
        }

        public ushort TargetIPPort
        {
            get { return _commsStreams.Port; }
            set { _commsStreams.Port = value; }
        }

        /// <summary>
        /// Reset reads Device.ConnectionString, so every Start method and GetConnectionStatus need
        /// this to be true first; a null Device throws there.
        /// </summary>
        public bool CommsSetUp
        {
            get
            {
                if (Device != null && Device.ConnectionString != null && Device.ConnectionString.Length > 0)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Takes the other wrapper's stream collection and device, so the next Reset here resolves
        /// the same connection string against them.
        /// </summary>
        public void CopyComms(JALREVELThreadedWrapper wrapperToCopy)
        {
            _commsStreams = wrapperToCopy._commsStreams;
            Device = wrapperToCopy.Device;
        }

        public string Status
        {
            get
            {
                return JALREVEL.Status;
            }
            set
            {
                JALREVEL.Status = value;
            }

        }

        /// <summary>
        /// Collects per-log messages from AddLogsToDatabase. Reset clears it, and Errors appends it
        /// after JALREVEL's own errors.
        /// </summary>
        private string IntErrors { get; set; }

        public String Errors
        {
            get
            {
                return JALREVEL.Errors + IntErrors;
            }
        }

        public int Progress
        {
            get
            {
                return JALREVEL.Progress;
            }
            private set
            {
                JALREVEL.Progress = value;
            }

        }
        #endregion

        /// <summary>
        /// Copying the delegate to a local keeps an unsubscribe between the null check and the call
        /// from causing a null call. Handlers run on the worker thread.
        /// </summary>
        private void RaiseCompletedEvent(ThreadCompletedEventArgs e)
        {
            var handler = CompletedEvent;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The three entry delegates are built once and reused for every new Thread.
        /// </summary>
        public JALREVELThreadedWrapper(TelreTecStreamCollection commsStreams)
        {
            this.GetLogsThreadEntryDelegate = new ThreadStart(this.GetLogsThreadEntryPoint);
            this.SetRTCThreadEntryDelegate = new ThreadStart(this.SetRTCThreadEntryPoint);
            this.GenericThreadEntryDelegate = new ThreadStart(this.GenericThreadEntryPoint);
            ThisThread = new Thread(GetLogsThreadEntryDelegate);
            JALREVEL = new JALREVELInterface();
            Logs = new StringCollection();
            _commsStreams = commsStreams;
        }

        /// <summary>
        /// Throws ArgumentException on the caller's thread when no stream matches the connection
        /// string, so the operation never starts.
        /// </summary>
        private void Reset()
        {
            JALREVEL.Comms.IO = _commsStreams.GetStreamForConnectionString(Device.ConnectionString);
            if (JALREVEL.Comms.IO == null)
                throw new ArgumentException("Invalid Connection string " + Device.ConnectionString);

            IntErrors = "";
            Progress = 0;
        }

        /// <summary>
        /// Builds the application list from App*.app files only when a batch log needs it, and
        /// skips files that FromFile rejects. Each log is still written to the database even when
        /// its parse reports corrupt data, and both failures add to IntErrors without stopping the
        /// loop.
        /// </summary>
        private bool AddLogsToDatabase(bool needsApplications, string appPath)
        {
            int i = 0;
            Log log;
            string fileString;

            bool skipDescription = false;

            Status = "Saving Log Files to database";
            Progress = 0;

            List<ApplicationFile> applicationList = new List<ApplicationFile>();

            if (needsApplications == true)
            {
                string[] applications = System.IO.Directory.GetFiles(appPath, "App*.app");

                foreach (string application in applications)
                {
                    ApplicationFile file = ApplicationFile.FromFile(application);
                    if (file != null)
                        applicationList.Add(file);
                }
            }

                // With 3 logs, Progress goes 33, 66, then 100. With no logs the loop never runs,
                // so there is no division by zero.
                for (i = 0; i < Logs.Count; i++)
                {
                    log = new Log();
                    fileString = Logs[i];
                    if (log.PopulateFromLocalData(fileString, applicationList) == false)
                        IntErrors = IntErrors + "Some of the data in " + log.LogFile + " was corrupt\n";
                    if (log.UpdateDatabase(ref skipDescription) == false)
                        IntErrors = IntErrors + "Failed to save " + log.LogFile + " in the database\n";

                    Progress = ((i + 1) * 100) / Logs.Count;
                    // The stop flag is checked after each log, so the current log is already saved
                    // when the method returns false.
                    if (JALREVEL.Stop)
                    {
                        Status = "Cancelled by user";
                        return false;
                    }

                }
                return true;
        }

        private void GetLogsThreadEntryPoint()
        {
            bool success = false;

            // A new collection replaces the previous Logs, so readers holding the old reference do
            // not see this download.
            Logs = new StringCollection();

            if (JALREVEL.DownloadAllLogs(Logs))
            {
                string fileString;

                bool needsApplications = false;

                success = true;
                // does there  any Batches?
                foreach (string log in Logs)
                {
                    // The first line of each downloaded log is taken as its file name.
                    fileString = log.Split('\n')[0];
                    // Compares at most 3 characters ignoring case, so ".BT" and ".btx" also count
                    // as batch logs, while ".b" does not.
                    if (String.Compare(Path.GetExtension(fileString), 0, ".bt", 0, 3, true) == 0)
                    {
                        needsApplications = true;
                        break;
                    }
                }

                if (needsApplications)
                {
                    // Old .app files are deleted first so that AddLogsToDatabase loads only the
                    // applications downloaded now.
                    JALREVEL.FilePath = System.IO.Path.Combine(Settings.Default.TempPath, "Apps");
                    JALREVEL.FileWildCard = "*.app";

                    if (!System.IO.Directory.Exists(JALREVEL.FilePath))
                        System.IO.Directory.CreateDirectory(JALREVEL.FilePath);
                    //Get all file names currently in the Temp Directory
                    string[] oldFileList = Directory.GetFiles(JALREVEL.FilePath, JALREVEL.FileWildCard);
                    // Delete all files currently in the Temp Directory
                    foreach (string fileToDelete in oldFileList)
                    {
                        File.Delete(fileToDelete);
                    }
                    success = JALREVEL.Go(JALREVEL.DownloadFiles, "Applications downloaded successfully");
                }


                if (success)
                {
                    // copy the files into the database and update;
                    success = AddLogsToDatabase(needsApplications, JALREVEL.FilePath);
                }
            }

            // On failure Status keeps whatever the failing step set, such as "Cancelled by user",
            // and the event passes it as LastError.
            if (success)
            {
                Status = "Log Files Stored Successfully";
                Progress = 100;
            }
            RaiseCompletedEvent(new ThreadCompletedEventArgs(success, Status));
        }

        /// <summary>
        /// A finished Thread cannot be started again, so each run creates a new one. A call while
        /// the worker is busy returns without doing anything.
        /// </summary>
        public void Start()
        {
            if (!ThisThread.IsAlive)
            {
                Reset();
                ThisThread = new Thread(GetLogsThreadEntryDelegate);
                ThisThread.Start();
            }
        }

        /// <summary>
        /// Join blocks the caller until the worker ends, so this must not be called from a
        /// CompletedEvent handler, which runs on that same worker thread.
        /// </summary>
        public void Stop()
        {
            JALREVEL.Stop = true;
            // wait for the thread to clean up and finish
            if (ThisThread.IsAlive)
                ThisThread.Join();
        }

        public void StartCloseLog(string toolSerialNumber, StringCollection logFileNames)
        {
            if (!ThisThread.IsAlive)
            {

                Reset();
                ThisThread = new Thread(GenericThreadEntryDelegate);
                JALREVEL.SerialNumberToClose = toolSerialNumber;
                JALREVEL.LogsToClose = logFileNames;
                // DlgToRun and SuccessString are assigned before Start because the worker reads
                // them as soon as it runs.
                DlgToRun = JALREVEL.CloseLogFiles;
                SuccessString = "Logs closed successfully";
                ThisThread.Start();
            }
        }

        /// <summary>
        /// Reports UpdateRTC's result using JALREVEL's Status as the error text.
        /// </summary>
        private void SetRTCThreadEntryPoint()
        {
            bool success = JALREVEL.UpdateRTC();
            RaiseCompletedEvent(new ThreadCompletedEventArgs(success, Status));

        }

        public void StartUpdateRTC(DateTime newDateTime)
        {
            if (!ThisThread.IsAlive)
            {
                Reset();
                ThisThread = new Thread(SetRTCThreadEntryDelegate);
                JALREVEL.NewDateTime = newDateTime;
                ThisThread.Start();
            }
        }

        /// <summary>
        /// The same collection is returned by Files while the transfer runs.
        /// </summary>
        public void UploadFiles(StringCollection files)
        {
            if (!ThisThread.IsAlive)
            {
                Reset();
                JALREVEL.FilesToTransfer = files;
                ThisThread = new Thread(GenericThreadEntryDelegate);
                DlgToRun = JALREVEL.TransferFiles;
                SuccessString = "Files transferred successfully";
                ThisThread.Start();
            }
        }

        public void StartDeleteFiles(string wildCard)
        {
            if (!ThisThread.IsAlive)
            {
                Reset();

                JALREVEL.FileWildCard = wildCard;

                ThisThread = new Thread(GenericThreadEntryDelegate);
                DlgToRun = JALREVEL.DeleteFiles;
                SuccessString = "Files deleted successfully";
                ThisThread.Start();

            }
        }

        /// <summary>
        /// Passes true as a third argument, which GetLogsThreadEntryPoint does not pass when it
        /// calls Go.
        /// </summary>
        public void GenericThreadEntryPoint()
        {
            bool success = JALREVEL.Go(DlgToRun, SuccessString, true);
            RaiseCompletedEvent(new ThreadCompletedEventArgs(success, Status));
        }

        public void StartDownloadFiles(string filePath, string wildCard)
        {
            if (!ThisThread.IsAlive)
            {
                Reset();

                ThisThread = new Thread(GenericThreadEntryDelegate);
                JALREVEL.FilePath = filePath;
                JALREVEL.FileWildCard = wildCard;
                DlgToRun = JALREVEL.DownloadFiles;
                SuccessString = "Files downloaded successfully";
                ThisThread.Start();

            }
        }

        public void StartGetFileNames(string wildCard)
        {
            if (!ThisThread.IsAlive)
            {
                Reset();
                ThisThread = new Thread(GenericThreadEntryDelegate);
                JALREVEL.FileWildCard = wildCard;


                if (JALREVEL.FilesToTransfer == null)
                    JALREVEL.FilesToTransfer = new StringCollection();
                // Cleared so the names from GetFilenames replace earlier results; callers read
                // them through Files.
                JALREVEL.FilesToTransfer.Clear();

                DlgToRun = JALREVEL.GetFilenames;
                SuccessString = "Filenames downloaded successfully";

                //its a low priority thread
                ThisThread.Priority = ThreadPriority.BelowNormal;
                ThisThread.Start();
            }
        }

        /// <summary>
        /// Runs on the caller's thread. When the worker is busy it returns "" without checking. On
        /// failure it returns the previous Status as the error and sets Status to "Device not
        /// found".
        /// </summary>
        public string GetConnectionStatus()
        {
            string lastError = "";
            if (!ThisThread.IsAlive)
            {
                Reset();
                bool success = JALREVEL.GetConnectionStatus();
                if (success)
                {
                    Status = "Ready";
                    lastError = "";
                }
                else
                {
                    lastError = Status;
                    Status = "Device not found";
                }
            }
            return lastError;
        }

        /// <summary>
        /// Resolves both paths in full first, so "C:\Out\..\x.bmp" becomes "C:\x.bmp" and fails the
        /// prefix test against "C:\Out\". The length test also rejects the folder itself.
        /// </summary>
        private static bool IsInsideFolder(string folder, string fileName)
        {
            string fullFolder = Path.GetFullPath(folder);
            string fullFile = Path.GetFullPath(fileName);
            return fullFile.Length > fullFolder.Length
                && fullFile.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs on the caller's thread rather than the worker. Logs[count] is written under
        /// FilesToTransfer[count], so both lists must have the same order and length.
        /// </summary>
        public bool DownloadAllBmpFiles(string destinationDirectory)
        {
            bool success = false;
            Logs = new StringCollection();

            if (JALREVEL.DownloadAllBmpFiles(Logs))
            {
                success = true;

                string path = destinationDirectory + "\\";

                int count = 0;

                foreach (string log in Logs)
                {
                    // The body text holds one character per byte; Latin-1 turns each back into that byte.
                    var tempBytes = System.Text.Encoding.GetEncoding(28591).GetBytes(log);
                    string fname = path + JALREVEL.FilesToTransfer[count];
                    // Names that resolve outside the folder are skipped without an error, and
                    // success stays true.
                    if (IsInsideFolder(path, fname))
                        File.WriteAllBytes(fname, tempBytes);
                    count++;
                }
            }

            return success;
        }

        /// <summary>
        /// Runs the same steps as DownloadAllBmpFiles, also on the caller's thread and without
        /// using ThisThread.
        /// </summary>
        public bool StartDownloadAllBmpFiles(string destinationDirectory)
        {
            bool success = false;
            Logs = new StringCollection();

            if (JALREVEL.DownloadAllBmpFiles(Logs))
            {
                success = true;                

                string path = destinationDirectory + "\\";

                int count = 0;

                foreach (string log in Logs)
                {
                    var tempBytes = System.Text.Encoding.GetEncoding(28591).GetBytes(log);
                    string fname = path + JALREVEL.FilesToTransfer[count];
                    if (IsInsideFolder(path, fname))
                        File.WriteAllBytes(fname, tempBytes);
                    count++;
                }
            }

            return success;
        }

        /// <summary>
        /// Runs at below-normal priority, like StartGetFileNames.
        /// </summary>
        public void StartDownloadOneFile(string filePath, string filename)
        {
            if (!ThisThread.IsAlive)
            {
                Reset();
                ThisThread = new Thread(GenericThreadEntryDelegate);
                JALREVEL.FilePath = filePath;
                JALREVEL.IndividualFile = filename;
                DlgToRun = JALREVEL.DownloadOneFile;
                SuccessString = "File downloaded successfully";
                ThisThread.Priority = ThreadPriority.BelowNormal;
                ThisThread.Start();
            }
        }
    }
}
