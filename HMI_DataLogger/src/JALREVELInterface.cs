/*
 * Drives a command-and-reply serial link through Comms. Each exchange flushes the line, sends a
 * one-letter command with a text or byte payload, reads the reply, and retries a bounded number of
 * times while Stop is clear. The serial number is read first. File lists are then fetched by
 * wildcard, each file's size is asked with 'Z', and its bytes are pulled in offset-tagged chunks
 * with 'D'. Files go the other way in chunks with 'F'. Some public entry points connect and close
 * the link themselves; the others do not connect, and match the delegate that Go wraps with that
 * same connect-and-close sequence. Progress, Status, Errors and LastError are shared state updated
 * at every step, and Reset clears Errors, Stop and Progress at the start of a run.
 */
using System;
using System.IO;
using System.Text;
using System.IO.Ports;
using System.Threading;
using AlvoTra;
using System.Collections.Specialized;
using HMI_DataLogger.Database.JalreVelDataSetTableAdapters;
using HMI_DataLogger.Database;
using System.Collections.Generic;
using LorbeTix;

namespace HMI_DataLogger
{
    /// <summary>
    /// Interface between PC and JALREVEL
    /// </summary>
    class JALREVELInterface
    {
        #region Definitions

        /// <summary>
        /// Retry limit shared by the command loops, though they count it differently. GetFileList
        /// makes 5 attempts, while GetFileSize, GetSerialNum, SetRTC, DeleteFile and CheckSmartmult
        /// make up to 6. DownloadFile and TransferFile give up after 5 consecutive failures of one
        /// chunk.
        /// </summary>
        private const byte MAX_RETRIES = 5;

        // Byte offsets to header
        private const byte HDR_START_LEN = 3;
        private const byte HDR_END_LEN = 5;

        /// <summary>
        /// Default for PauseTimeout, in milliseconds, slept after each successful file download.
        /// </summary>
        private const int CMD_PAUSE = 100;
        /// <summary>
        /// Default for ErrorTimeout, in milliseconds, slept after a failed size query or download
        /// before moving to the next file.
        /// </summary>
        private const int CMD_ERROR = 2000;

        /// <summary>
        /// Caps one 'F' upload frame. TransferFile subtracts the offset field, the name field and
        /// the LRC from it, leaving 69 data bytes per chunk.
        /// </summary>
        private const byte MAX_DATA_LEN = 99;

        /// <summary>
        /// Longest name TransferFile will send. It also sizes the fixed name field in each upload
        /// frame, so file data starts at byte 24.
        /// </summary>
        private const int MAX_FILENAME_LEN = 12;

        /// <summary>
        /// Subtracted from MAX_DATA_LEN when TransferFile sizes an upload chunk.
        /// </summary>
        private const byte OFFSET_W_STR_LEN = 5;
        private const byte OFFSET_FULL_STR_LEN = 12;        // 5 X Def + 5 X Data + 2 X Space
        /// <summary>
        /// One trailing LRC byte ends each 'D' reply and each 'F' frame.
        /// </summary>
        private const byte LRC_STR_LEN = 1;

        #endregion

        #region Fields

        /// <summary>
        /// Device file name used by DownloadOneFile, both to fetch the file and to name the local
        /// copy.
        /// </summary>
        public string IndividualFile;
        private int _progress;

        #endregion

        /// <summary>
        /// Link used for every exchange. The constructor creates it, and each entry point that
        /// connects it also closes it in a finally block.
        /// </summary>
        public LorbeTix.TelreTec Comms { get; set; }
        /// <summary>
        /// Reason for the latest failure, copied from Comms by GetReply or set by the checks. The
        /// entry points show it in Status after "ERROR: ".
        /// </summary>
        private string LastError { get; set; }
        public int ErrorTimeout { get; set; }
        public int PauseTimeout { get; set; }
        /// <summary>
        /// Every retry and transfer loop checks this, so setting it ends a run early. Reset clears
        /// it, so it only takes effect when set after a run has started.
        /// </summary>
        public bool Stop { get; set; }

        /// <summary>
        /// Filled by GetSerialNum from the 'N' reply. It keys the database lookup of already stored
        /// logs and heads downloaded log text.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Holds device file names after a list download, but TransferFiles reads the same
        /// collection as local paths to upload.
        /// </summary>
        public StringCollection FilesToTransfer { get; set; }

        /// <summary>
        /// CloseLogFiles goes ahead only when this equals the serial number just read, compared
        /// case-sensitively with ==.
        /// </summary>
        public string SerialNumberToClose { get; set; }
        public StringCollection LogsToClose { get; set; }
        /// <summary>
        /// Source of the clock fields that SetRTC sends.
        /// </summary>
        public DateTime NewDateTime { get; set; }
        public string FileWildCard { get; set; }
        public string FilePath { get; set; }

        /// <summary>
        /// Gains one line for each file that failed during a batch. These failures do not stop the
        /// batch, and Reset empties it.
        /// </summary>
        public string Errors { get; set; }

        /// <summary>
        /// CheckDeviceSerialNum rewrites its serial number, version and match when the connected
        /// unit reports a different serial number.
        /// </summary>
        public NormeTec Device { get; set; }
        public NormeTecFinder Finder { get; set; }

        /// <summary>
        /// Clamped to 0..100.
        /// </summary>
        public int Progress
        {
            get { return _progress; }
            set
            {
                if (value > 100)
                {
                    _progress = 100;
                }
                else if (value < 0)
                {
                    _progress = 0;
                }
                else
                {
                    _progress = value;
                }
            }
        }
        /// <summary>
        /// User-facing text, overwritten at each stage and finally with the outcome or an exception
        /// message.
        /// </summary>
        public string Status { get; set; }

        #region Constructor

        /// <summary>
        /// Leaves the link created but not connected, with the default pause and error delays.
        /// </summary>
        public JALREVELInterface()
        {
            Stop = false;
            Status = "Scan for more ERADs";
            Errors = "";

            Comms = new LorbeTix.TelreTec();

            ErrorTimeout = CMD_ERROR;
            PauseTimeout = CMD_PAUSE;
        }

        #endregion

        #region RS-485

        /// <summary>
        /// Returns true only when both lengths are equal and the first lhsLength bytes agree, so
        /// two zero-length replies count as equal. Both arrays must hold at least that many bytes.
        /// </summary>
        private bool DataMatches(byte[] lhsData, int lhsLength, byte[] rhsData, int rhsLength)
        {
            if (lhsLength == rhsLength)
            {
                for (int x = 0; x < lhsLength; x++)
                {
                    if (lhsData[x] != rhsData[x])
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps Comms.GetReply and copies its error text into LastError on failure, so the outcome
        /// message names the cause. Calls made straight on Comms do not get this copy.
        /// </summary>
        private bool GetReply(char cmd, out int length, byte[] data, bool updateProgress)
        {
            bool ret = Comms.GetReply(cmd, out length, data, updateProgress);
            if (!ret)
            {
                LastError = Comms.LastError;
            }

            return ret;

        }

        /// <summary>
        /// Returns the device file names matching wildcard, over up to five attempts, and leaves
        /// files null on failure. How the list arrives depends on Comms.HeaderLen. With -1 the list
        /// is the 'L' reply itself, requested twice and accepted only if both copies match.
        /// Otherwise the 'L' reply names a file, which is downloaded and split on newlines with
        /// blank entries dropped.
        /// </summary>
        private bool GetFileList(string wildcard, out string[] files)
        {
            /// Allowed max file list size
            byte[] data = new byte[10240];
            // Holds the second copy of the list for comparison when the reply carries no length.
            byte[] extendedData = new byte[10240];

            int dataRead;
            int extendedDataRead;

            StringBuilder fileList = new StringBuilder();

            bool getListOK = false;
            int loopCount = 0;

            files = null;

            while (loopCount++ < MAX_RETRIES && !Stop && !getListOK)
            {
                // The 'n' reply is read straight from Comms and discarded, so a failure here
                // neither ends the attempt nor sets LastError.
                Comms.Flush();
                Comms.SendCommand('n', "");
                Comms.GetReply('n', out dataRead, data, false);

                Comms.SendCommand('L', wildcard);
                if (GetReply('L', out dataRead, data, true))
                {

                    int i;
                    string fileListStr;
                    string remaining;


                    // There is no length, so no valid send/receive, so have to assume it's worked
                    if (Comms.HeaderLen == -1)
                    {
                        // With no length to check, the request is repeated and the two replies are
                        // compared as the integrity check.
                        Comms.SendCommand('L', wildcard);
                        if (GetReply('L', out extendedDataRead, extendedData, true))
                        {
                            if (DataMatches(data, dataRead, extendedData, extendedDataRead))
                            {
                                // Each reply byte is widened one-to-one into a character.
                                for (i = 0; i < dataRead; i++)
                                {
                                    fileList.Append((char)data[i]);
                                }

                                getListOK = true;

                                if (fileList.ToString().Length == 0)
                                {
                                    files = new string[0];
                                }
                                else
                                {
                                    // Names are separated by newlines. Blank entries, such as the
                                    // one a trailing newline leaves, are kept on this path, and
                                    // DownloadLogs and DownloadBmpFiles skip empty names.
                                    files = fileList.ToString().Split('\n');
                                }
                                break;

                            }
                            else
                            {
                                LastError = "Data mismatch";
                            }
                        }

                    }
                    // Have to assume 2.0 units are able to handle if it has > 99 bytes
                    else
                    {
                        // The reply is decoded as ASCII and used as the name of a device file
                        // whose content is the list.
                        fileListStr = Encoding.ASCII.GetString(data, 0, dataRead);
                        if (DownloadIndividualFile(fileListStr, out remaining))
                        {
                            if (remaining.Length == 0)
                            {
                                files = new string[0];
                            }
                            else
                            {
                                List<string> filePartialNameList = new List<string>();
                                filePartialNameList.AddRange(remaining.Split('\n'));

                                // Drops entries that are empty or whitespace only. j advances only
                                // when nothing was removed, so the element that shifts into slot j
                                // is still checked. Kept entries are not trimmed.
                                for (int j = 0; j < filePartialNameList.Count; )
                                {
                                    if (filePartialNameList[j].Trim().Length == 0)
                                    {
                                        filePartialNameList.RemoveAt(j);
                                        continue;
                                    }
                                    j++;
                                }

                                files = filePartialNameList.ToArray();
                            }

                            getListOK = true;
                            break;
                        }
                        else
                        {
                            LastError = "FileList Download failed";
                        }
                    }
                }
            }

            return getListOK;
        }

        /// <summary>
        /// Rebuilds FilesToTransfer from four listings in order: *.log, *.btp, *.bti and *.btc.
        /// Once one listing fails, the later ones are skipped through the short-circuit on ret, yet
        /// Progress still steps to 25, 50, 75 and 100, and names already gathered stay in the
        /// collection.
        /// </summary>
        private bool DownloadLogsList()
        {
            FilesToTransfer = new StringCollection();
            Status = "Downloading Log List...";
            bool ret = true;

            string[] searchedDownFiles;

            if (GetFileList("*.log", out searchedDownFiles))
            {
                FilesToTransfer.AddRange(searchedDownFiles);
            }
            else
            {
                ret = false;
            }

            Progress = 25;

            Status = "Downloading Batch List...";
            if (ret && GetFileList("*.btp", out searchedDownFiles))
            {
                FilesToTransfer.AddRange(searchedDownFiles);

            }
            else
            {
                ret = false;
            }

            Progress = 50;

            if (ret && GetFileList("*.bti", out searchedDownFiles))
            {
                FilesToTransfer.AddRange(searchedDownFiles);
            }
            else
            {
                ret = false;
            }

            Progress = 75;

            if (ret && GetFileList("*.btc", out searchedDownFiles))
            {
                FilesToTransfer.AddRange(searchedDownFiles);
            }
            else
            {
                ret = false;
            }

            Progress = 100;

            return ret;
        }

        /// <summary>
        /// Validates a 'D' reply. Bytes 0-4 and 6-10 must be the decimal high and low 16-bit halves
        /// of the requested offset, and the last byte must equal the LRC of every byte before it.
        /// For offset 70000 it expects "00001" and "04464", since 70000 = 1 × 65536 + 4464. A
        /// non-numeric field makes Parse throw, which is reported as "Invalid Offset".
        /// </summary>
        private bool CheckLogFileResp(byte[] data, int dataRead, uint offset)
        {
            UInt16 offsetTop = (UInt16)(offset >> 16);
            UInt16 offsetBot = (UInt16)(offset & 0xFFFF);

            byte lrcData;

            StringBuilder fileOffsetTop = new StringBuilder();
            StringBuilder fileOffsetBot = new StringBuilder();

            for (int i = 0; i < 5; i++)
            {
                fileOffsetTop.Append((char)data[i + 0]);
                fileOffsetBot.Append((char)data[i + 6]);
            }

            try
            {
                if ((UInt32.Parse(fileOffsetTop.ToString()) == offsetTop) && (UInt32.Parse(fileOffsetBot.ToString()) == offsetBot))
                {
                    lrcData = data[dataRead - 1];
                    if (TelreTec.CalcLRC(data, 0, dataRead - 1) == lrcData)
                    {
                        return true;
                    }
                    else
                    {
                        LastError = "LRC Mismatch";
                    }
                }
                else
                {
                    LastError = "Offset Mismatch";
                }

            }
            catch (Exception)
            {
                LastError = "Invalid Offset";
            }

            return false;
        }

        /// <summary>
        /// Text overload. It downloads the bytes and widens each to one character. With
        /// appendExtraInfo set, it first writes three lines: the file name, SerialNumber and the
        /// size, so a 70000-byte file gets a header ending in "70000\n". asciiData stays empty on
        /// failure.
        /// </summary>
        private bool DownloadFile(string fileName, uint size, out string asciiData, bool appendExtraInfo)
        {
            byte[] binData;
            bool retval;

            StringBuilder str = new StringBuilder();

            asciiData = "";

            if (DownloadFile(fileName, size, out binData))
            {
                if (appendExtraInfo)
                {
                    asciiData = fileName + "\n";
                    // Only DownloadLogs passes true, and it runs after GetSerialNum has filled
                    // SerialNumber.
                    asciiData = asciiData + SerialNumber.ToString() + "\n";
                    asciiData = asciiData + size.ToString() + "\n";
                }

                retval = true;

                for (int i = 0; i < binData.Length; i++)
                {
                    str.Append((char)binData[i]);
                }

                asciiData = asciiData + str.ToString();
            }
            else
            {
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Fills data with size bytes, requesting each chunk by offset with 'D'. A reply holds the
        /// 12-character offset echo, up to 87 payload bytes in the 100-byte buffer, and the LRC. A
        /// failed reply or check repeats the same offset, five failures in a row return false, and
        /// each success resets the count. The loop ends when offset reaches size, when Stop is set,
        /// or when a valid reply carries no payload. In each of these cases the result is just
        /// !Stop.
        /// </summary>
        private bool DownloadFile(string fileName, uint size, out byte[] data)
        {
            byte[] rxData = new byte[100];
            UInt32 offset = 0;
            int dataRead;
            data = new byte[size];
            bool repeat;
            byte tryCount = 0;

            Status = "Downloading " + fileName + "...";

            do
            {
                if (tryCount++ >= MAX_RETRIES)
                {
                    return false;
                }

                UInt16 offsetTop = (UInt16)(offset >> 16);
                UInt16 offsetBot = (UInt16)(offset & 0xFFFF);

                repeat = false;

                Comms.Flush();
                // The request is both offset halves as five-digit decimals, each followed by a
                // space, then the name. For offset 70000 it begins "00001 04464 ".
                Comms.SendCommand('D', offsetTop.ToString("D5") + " " + offsetBot.ToString("D5") + " " + fileName);
                if (GetReply('D', out dataRead, rxData, false))
                {
                    if (CheckLogFileResp(rxData, dataRead, offset))
                    {
                        // Removes the 12-character offset echo and the LRC byte from the count,
                        // leaving the payload length.
                        dataRead = dataRead - (OFFSET_FULL_STR_LEN + LRC_STR_LEN);

                        // A final chunk longer than the space left is cut to fit, so data is never
                        // overrun.
                        if (((long)dataRead + offset) > size)
                        {
                            dataRead = (int)(size - offset);
                        }

                        // Copy data from rx buffer to data array
                        Array.Copy(rxData, OFFSET_FULL_STR_LEN, data, offset, dataRead);

                        // Advances by the bytes copied. The UInt16 cast holds because one chunk is
                        // bounded by the 100-byte reply buffer.
                        offset += (UInt16)dataRead;

                        tryCount = 0;

                        if (size > 0)
                        {
                            // Percent done. For example, 35000 of 70000 bytes gives 50.
                            Progress = (int)((offset * 100) / size);
                        }
                    }
                    else
                    {
                        repeat = true;
                    }
                }
                else
                {
                    repeat = true;
                }

                // A valid reply that left no payload ends the loop, even if offset is still below
                // size.
                if (dataRead <= 0 && repeat == false)
                {
                    break;
                }

            } while (!Stop && offset < size);

            return !Stop;
        }

        /// <summary>
        /// Downloads into logs each nonempty name in FilesToTransfer that is not yet stored for
        /// this serial number, or whose device size differs from the stored size. A failed size
        /// query or download adds a line to Errors, waits ErrorTimeout and moves on. The method
        /// therefore returns true unless the stored sizes cannot be read.
        /// </summary>
        private bool DownloadLogs(StringCollection logs)
        {
            Progress = 0;

            Dictionary<string, int> existingFiles;
            if (!GetExistingLogFileSizes(out existingFiles))
            {
                LastError = "Get existing file sizes failed";
                return false;
            }

            string file;
            uint size;

            foreach (string filename in FilesToTransfer)
            {
                if (filename != "")
                {

                    if (GetFileSize(filename, out size))
                    {
                        // A stored 70000 against a device size of 70000 skips the file. Any other
                        // size downloads it again from offset 0 with header lines.
                        if (!existingFiles.ContainsKey(filename) || (size != existingFiles[filename]))
                        {
                            Progress = 0;

                            if (DownloadFile(filename, size, out file, true))
                            {
                                logs.Add(file);
                                Thread.Sleep(PauseTimeout);
                            }
                            else if (!Stop)
                            {
                                Thread.Sleep(ErrorTimeout);
                                Errors += string.Format("Download log failed ({0}) - {1}\n", filename, LastError);
                            }
                        }
                    }
                    else if (!Stop)
                    {
                        Thread.Sleep(ErrorTimeout);
                        Errors += string.Format("Get log size failed ({0}) - {1}\n", filename, LastError);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Parses a 'Z' reply of exactly 10 characters as two five-digit 16-bit halves: "00001" and
        /// "04464" give (1 &lt;&lt; 16) + 4464 = 70000. A half above 65535, or one that is not a
        /// number, makes UInt16.Parse throw and gives "Invalid Size". size is 0 whenever false is
        /// returned.
        /// </summary>
        private bool GetSize(byte[] data, int dataRead, out uint size)
        {
            StringBuilder fileSize = new StringBuilder();
            StringBuilder fileSizeLow = new StringBuilder();

            if (dataRead == 10)
            {
                for (int i = 0; i < 5; i++)
                {
                    fileSize.Append((char)data[i + 0]);
                    fileSizeLow.Append((char)data[i + 5]);
                }

                try
                {
                    size = (UInt32)UInt16.Parse(fileSize.ToString()) << 16;
                    size += UInt16.Parse(fileSizeLow.ToString());

                    return true;
                }
                catch (Exception)
                {
                    LastError = "Invalid Size";
                }
            }
            else
            {
                LastError = "Invalid Size Length";
            }

            size = 0;

            return false;
        }

        /// <summary>
        /// Asks with 'Z', up to six attempts, until a reply parses as a size. LastError keeps the
        /// reason from the last failed attempt.
        /// </summary>
        private bool GetFileSize(string fileName, out uint size)
        {
            byte[] rxData = new byte[100];

            int dataRead;
            byte tryCount = 0;

            do
            {
                Comms.Flush();
                Comms.SendCommand('Z', fileName);
                if (GetReply('Z', out dataRead, rxData, false))
                {
                    if (GetSize(rxData, dataRead, out size))
                    {
                        return true;
                    }
                }
            }
            while (tryCount++ < MAX_RETRIES && !Stop);

            size = 0;

            return false;

        }

        /// <summary>
        /// Compares the serial number just read with Device's, ignoring case. On a difference it
        /// fetches the version without reading the serial number again, stores serial number,
        /// version and match in Device, and reconnects around Finder.Update. Returns true when the
        /// numbers already matched or Device was updated. An exception is caught and reported as
        /// "Failed to get device details".
        /// </summary>
        private bool CheckDeviceSerialNum()
        {
            bool isMatched = true;
            if (string.Compare(SerialNumber, Device.SerialNum, true) != 0)
            {
                try
                {
                    isMatched = false;
                    string snum;
                    string ver;

                    NormeTec.DeviceMatch match;
                    if (GetDeviceDetails(out snum, out ver, out match, false))
                    {
                        Device.SerialNum = snum;
                        Device.Version = ver;
                        Device.Match = match;

                        // The link is closed before Finder.Update and connected again after it, so
                        // later commands in this run still have an open link.
                        Comms.Close();
                        Finder.Update(Device);
                        Comms.Connect();

                        isMatched = true;
                    }
                }
                catch
                {
                    LastError = "Failed to get device details";
                }
            }

            return isMatched;
        }

        private bool GetSerialNum()
        {
            return GetSerialNum(true);
        }

        /// <summary>
        /// Reads the serial number with 'N', up to six attempts, and stores the raw reply
        /// characters in SerialNumber. An empty reply sets LastError and retries. With
        /// checkDeviceSN set, the result also requires CheckDeviceSerialNum to succeed.
        /// </summary>
        private bool GetSerialNum(bool checkDeviceSN)
        {
            byte[] rxData = new byte[100];

            int dataRead;
            byte tryCount = 0;

            while (tryCount++ <= MAX_RETRIES && !Stop)
            {
                Comms.Flush();
                Comms.SendCommand('N', "");
                if (GetReply('N', out dataRead, rxData, false))
                {
                    if (dataRead > 0)
                    {
                        StringBuilder serial = new StringBuilder();

                        for (int i = 0; i < dataRead; i++)
                        {
                            serial.Append((char)rxData[i]);
                        }

                        SerialNumber = serial.ToString();

                        return (checkDeviceSN == false) || CheckDeviceSerialNum();
                    }
                    else
                    {
                        LastError = "SerialNumber Invalid";
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Maps each stored log file name for SerialNumber to its recorded size. Dictionary.Add
        /// throws on a duplicate name and that exception reaches the caller; otherwise the result
        /// is always true.
        /// </summary>
        private bool GetExistingLogFileSizes(out Dictionary<string, int> existingFiles)
        {
            BoltLogCollectionTableAdapter boltLogCollectionTableAdapter = new BoltLogCollectionTableAdapter();
            JalreVelDataSet.BoltLogCollectionDataTable foundFiles = boltLogCollectionTableAdapter.GetDataByToolSerialNumber(SerialNumber);

            existingFiles = new Dictionary<string, int>();

            foreach (JalreVelDataSet.BoltLogCollectionRow row in foundFiles)
            {
                existingFiles.Add((string)row["LogFileName"], (Int32)row["FileSize"]);
            }
            return true;
        }

        /// <summary>
        /// Clears per-run state only. LastError and Status keep their values until the caller sets
        /// them.
        /// </summary>
        private void Reset()
        {
            Errors = "";
            Stop = false;
            Progress = 0;
        }

        #endregion

        #region External Functions
        /// <summary>
        /// Downloads all the logs and non zero length batch files
        /// </summary>
        /// <param name="logs"></param>
        /// <returns></returns>
        public bool DownloadAllLogs(StringCollection logs)
        {

            // The serial number must be read before the list and the logs, because DownloadLogs
            // looks up stored sizes by SerialNumber.
            Reset();
            bool success = false;

            try
            {
                Status = "Please Wait: Connecting...";

                Comms.Connect();

                // Flush out any anomalies
                Comms.IO.WriteTimeout = 1000;
                Comms.Flush();

                if (GetSerialNum())
                {
                    if (DownloadLogsList())
                    {
                        success = DownloadLogs(logs);
                    }
                }

                // Cancellation wins: a set Stop reports "Cancelled by user" and returns false even
                // if every step succeeded.
                if (Stop)
                {
                    Status = "Cancelled by user";
                    success = false;
                }
                else if (success == false)
                {
                    Status = "ERROR: " + LastError;
                }
                else
                {
                    Status = "Downloaded all logs successfully";
                }

                return success;

            }
            catch (Exception ex)
            {
                Status = ex.Message;
                return false;
            }
            finally
            {
                // Errors from Close are swallowed so they cannot replace the result or an
                // exception already being handled.
                try
                {
                    if (Comms != null)
                    {
                        Comms.Close();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Uses the same connect, serial check and close sequence as DownloadAllLogs, but lists
        /// only *.bmp files. Every one is downloaded, without comparing stored sizes and without
        /// header lines.
        /// </summary>
        public bool DownloadAllBmpFiles(StringCollection files)
        {
            Reset();
            bool success = false;

            try
            {
                Status = "Please Wait: Connecting...";

                Comms.Connect();

                // Flush out any anomalies
                Comms.IO.WriteTimeout = 1000;
                Comms.Flush();
                if (GetSerialNum())
                {
                    if (DownloadBmpFilesList())
                    {
                        success = DownloadBmpFiles(files);
                    }
                }

                if (Stop)
                {
                    Status = "Cancelled by user";
                    success = false;
                }
                else if (success == false)
                {
                    Status = "ERROR: " + LastError;
                }
                else
                {
                    Status = "Downloaded all logs successfully";
                }



                return success;

            }
            catch (Exception ex)
            {
                Status = ex.Message;
                return false;
            }
            finally
            {
                try
                {
                    if (Comms != null)
                    {
                        Comms.Close();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// FilesToTransfer is replaced even when the listing fails, and is then left empty.
        /// </summary>
        private bool DownloadBmpFilesList()
        {
            FilesToTransfer = new StringCollection();
            Status = "Downloading Bmp Files List...";
            bool ret = true;

            string[] searchedDownFiles;

            if (GetFileList("*.bmp", out searchedDownFiles))
            {
                FilesToTransfer.AddRange(searchedDownFiles);
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Sizes and downloads each nonempty name into files. Per-file failures go to Errors, and
        /// the result is always true.
        /// </summary>
        private bool DownloadBmpFiles(StringCollection files)
        {
            string file;
            uint size;

            foreach (string filename in FilesToTransfer)
            {
                if (filename != "")
                {

                    if (GetFileSize(filename, out size))
                    {
                        if (DownloadFile(filename, size, out file, false))
                        {
                            files.Add(file);
                            Thread.Sleep(PauseTimeout);
                        }
                        else if (!Stop)
                        {
                            Thread.Sleep(ErrorTimeout);
                            Errors += string.Format("Download bmp files failed ({0}) - {1}\n", filename, LastError);
                        }
                    }
                    else if (!Stop)
                    {
                        Thread.Sleep(ErrorTimeout);
                        Errors += string.Format("Get bmp file size failed ({0}) - {1}\n", filename, LastError);
                    }
                }
            }

            return true;
        }




        /// <summary>
        /// Sends seven BCD bytes, up to six attempts: hour, minute, second, day, month, two-digit
        /// year and weekday. rtcData also receives the reply, so it is rebuilt on every attempt
        /// before sending.
        /// </summary>
        private bool SetRTC()
        {
            byte[] rtcData = new byte[7];
            int dataRead;

            byte tryCount = 0;

            while (tryCount++ <= MAX_RETRIES && !Stop)
            {
                Comms.Flush();

                rtcData[0] = Int2BCD(NewDateTime.Hour);
                rtcData[1] = Int2BCD(NewDateTime.Minute);
                rtcData[2] = Int2BCD(NewDateTime.Second);
                rtcData[3] = Int2BCD(NewDateTime.Day);
                rtcData[4] = Int2BCD(NewDateTime.Month);
                // The device keeps a two-digit year, so 2000 is subtracted. For
                // example, a year ending in 31 is sent as 0x31.
                rtcData[5] = Int2BCD(NewDateTime.Year - 2000);
                // DayOfWeek numbers Sunday as 0 through Saturday as 6.
                rtcData[6] = Int2BCD((int)NewDateTime.DayOfWeek);

                Comms.SendCommand('R', rtcData);
                if (GetReply('R', out dataRead, rtcData, false))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Packs a value from 0 to 99 into one BCD byte, tens in the high nibble and units in the
        /// low: 45 becomes 0x45.
        /// </summary>
        private byte Int2BCD(int input)
        {
            byte result = (byte)(input % 10);
            result += (byte)((input / 10) * 0x10);

            return result;
        }

        public bool UpdateRTC()
        {
            Reset();

            bool success = false;

            try
            {
                Status = "Please Wait: Connecting...";

                Comms.Connect();

                // Flush out any anomalies
                Comms.IO.WriteTimeout = 1000;
                Comms.Flush();

                if (GetSerialNum())
                {
                    success = SetRTC();
                }

                // Unlike the download entry points, a set Stop changes only Status here; the
                // returned value is still whatever SetRTC gave.
                if (Stop)
                {
                    Status = "Cancelled by user";
                }
                else if (success == false)
                {
                    Status = "ERROR: " + LastError;
                }
                else
                {
                    Status = "RTC Set Successfully";
                }

                return success;

            }
            catch (Exception ex)
            {
                Status = ex.Message;
                return false;
            }
            finally
            {
                try
                {
                    if (Comms != null)
                    {
                        Comms.Close();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Connects, reads the serial number with the Device check, and closes again. On failure,
        /// Status gets a fixed hint instead of LastError.
        /// </summary>
        public bool GetConnectionStatus()
        {
            Reset();

            bool success = false;

            try
            {
                Status = "Please Wait: Connecting...";

                Comms.Connect();

                // Flush out any anomalies
                Comms.IO.WriteTimeout = 1000;
                Comms.Flush();

                success = GetSerialNum();

                if (!success)
                {
                    Status = "Comm Error: JALREVEL did not return the serial number.\r\n\r\n"
                    + "Please check the JALREVEL com port, set in PC Mode and try again.";
                }

                return success;
            }
            catch (Exception ex)
            {
                Status = ex.Message;
                return false;
            }
            finally
            {
                try
                {
                    if (Comms != null)
                    {
                        Comms.Close();
                    }
                }
                catch { }
            }

        }

        /// <summary>
        /// Removes a device file with 'E', up to six attempts. The reply goes into a one-byte
        /// buffer, since only success matters.
        /// </summary>
        private bool DeleteFile(string filename)
        {
            byte[] rxData = new byte[1];
            int dataRead;
            byte tryCount = 0;

            while (tryCount++ <= MAX_RETRIES && !Stop)
            {
                Comms.Flush();
                Comms.SendCommand('E', filename);
                if (GetReply('E', out dataRead, rxData, false))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Does not connect or close the link itself. Each log in LogsToClose that appears in a
        /// fresh device listing is deleted from the device, and the first failed delete returns
        /// false. Then every log in LogsToClose, including ones not on the device, is closed
        /// through Log.Close, stopping at the first failure.
        /// </summary>
        public bool CloseLogFiles()
        {
            bool success = false;

            Status = "Verifying Serial Number";
            if (GetSerialNum())
            {
                if (SerialNumberToClose == SerialNumber)
                {
                    Status = "Verifying Log Name";
                    if (DownloadLogsList())
                    {
                        foreach (string logName in LogsToClose)
                        {
                            if (FilesToTransfer.Contains(logName))
                            {
                                if (!DeleteFile(logName))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }

                    Status = "Closing Logs";
                    foreach (string logName in LogsToClose)
                    {
                        if (!Log.Close(SerialNumberToClose, logName))
                        {
                            LastError = "Failed to close log in database";
                            return false;
                        }
                    }

                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Copies each character's low byte into data from index 0. data must be at least as long
        /// as input; bytes past it are left untouched.
        /// </summary>
        private void GetBytes(string input, byte[] data)
        {
            int len = input.Length;
            for (int i = 0; i < len; i++)
            {
                data[i] = (byte)input[i];
            }
        }

        /// <summary>
        /// Uploads one local file in 69-byte chunks with 'F'. Each frame holds the 12-character
        /// offset field, the name in a 12-byte field, the chunk and an LRC over everything before
        /// it. A chunk is resent until accepted, up to five failures in a row, and offset advances
        /// only on success. A missing file throws out of this method, and the reader and stream are
        /// closed in finally.
        /// </summary>
        private bool TransferFile(string filePath)
        {
            FileStream fs = null;
            BinaryReader br = null;

            try
            {
                string strCmd;

                byte[] txBuf;
                byte[] rxBuf;
                int extraInfoLen;
                int dataLen;
                int txLen;
                int dataRead;

                UInt32 offset;
                UInt16 offsetTop, offsetBot;

                byte tryCount;
                bool repeat;


                fs = File.Open(filePath, FileMode.Open);
                br = new BinaryReader(fs);

                // Only the part after the last backslash or slash is sent to the device as its file name.
                String filename = filePath.Substring(filePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
                // A longer name would spill into the data area, so it is refused before anything
                // is sent.
                if (filename.Length > MAX_FILENAME_LEN)
                {
                    LastError = "Filename too long, " + filename;
                    return false;
                }

                offset = 0;
                tryCount = 0;

                Status = "Uploading " + filename + "...";

                txBuf = new byte[128];
                rxBuf = new byte[100];

                Progress = 0;

                // Split the file into a 5 byte start string + Max buffer length - Offset String
                do
                {
                    offsetTop = (UInt16)(offset >> 16);
                    offsetBot = (UInt16)(offset & 0xFFFF);

                    strCmd = offsetTop.ToString("D5") + " " + offsetBot.ToString("D5") + " " + filename;

                    // Writes the offset text and the name at the start of txBuf. The name is the
                    // same for every chunk, so any unused part of its field keeps the zeros of the
                    // new buffer.
                    GetBytes(strCmd, txBuf);

                    extraInfoLen = OFFSET_FULL_STR_LEN + MAX_FILENAME_LEN;
                    // 99 - 5 - 24 - 1 = 69 bytes of file data per frame.
                    dataLen = MAX_DATA_LEN - OFFSET_W_STR_LEN - extraInfoLen - 1;

                    // The last Read may return fewer bytes. An empty file returns 0 and yields one
                    // frame with no data.
                    dataLen = br.Read(txBuf, extraInfoLen, dataLen);
                    // The LRC sits right after the data and covers bytes 0 through extraInfoLen +
                    // dataLen - 1.
                    txBuf[extraInfoLen + dataLen] = TelreTec.CalcLRC(txBuf, 0, (extraInfoLen + dataLen));

                    if (br.BaseStream.Length > 0)
                    {
                        Progress = (int)((offset * 100) / br.BaseStream.Length);
                    }



                    do
                    {
                        repeat = false;

                        if (tryCount++ >= MAX_RETRIES) return false;

                        // Frame length is header, data and LRC, at most 24 + 69 + 1 = 94 bytes.
                        Comms.SendCommand('F', txBuf, dataLen + extraInfoLen + 1);

                        if (GetReply('F', out dataRead, rxBuf, false))
                        {
                            offset += (UInt16)dataLen;
                            tryCount = 0;
                        }
                        else
                        {
                            repeat = true;
                        }

                    } while (repeat && !Stop);

                }
                while (br.BaseStream.Position != br.BaseStream.Length);

                Progress = 100;

                return true;
            }
            finally
            {
                if (br != null)
                {
                    br.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Uploads every path in FilesToTransfer in order and stops at the first file that fails.
        /// </summary>
        public bool TransferFiles()
        {
            foreach (string file in FilesToTransfer)
            {
                if (!TransferFile(file))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Queries the size, then downloads the text without header lines. It pauses PauseTimeout
        /// after success and, unless stopped, waits ErrorTimeout after a failure and adds a line to
        /// Errors.
        /// </summary>
        private bool DownloadIndividualFile(string file, out string asciiData)
        {
            uint size;
            bool ret = false;

            asciiData = "";

            if (GetFileSize(file, out size))
            {
                Progress = 0;

                if (DownloadFile(file, size, out asciiData, false))
                {
                    Thread.Sleep(PauseTimeout);
                    ret = true;
                }
                else if (!Stop)
                {
                    Thread.Sleep(ErrorTimeout);
                    Errors += string.Format("Download file failed ({0}) - {1}\n", file, LastError);
                }
            }
            else if (!Stop)
            {
                Thread.Sleep(ErrorTimeout);
                Errors += string.Format("Get file size failed ({0}) - {1}\n", file, LastError);
            }

            return ret;
        }

        /// <summary>
        /// Returns true when any entry equals toMatch, ignoring case when ignoreCase is set; an
        /// empty list gives false.
        /// </summary>
        private bool ListContains(string[] list, string toMatch, bool ignoreCase)
        {
            foreach (string txt in list)
            {
                if (string.Compare(txt, toMatch, ignoreCase) == 0)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Newer units answer 'V' with "JALREVEL " followed by two digits holding ten times the
        /// version. For example, "JALREVEL 31" becomes "JALREVEL 3.1".
        /// </summary>
        private bool GetEasyVersion(ref string version)
        {
            int dataRead;
            byte[] rxData = new byte[100];
            bool found = false;

            Comms.SendCommand('V', "");
            if (GetReply('V', out dataRead, rxData, false))
            {
                // The whole 100-byte buffer is decoded, but only the first 11 characters are
                // examined.
                string verReply = Encoding.ASCII.GetString(rxData);

                if (verReply.StartsWith("JALREVEL ", StringComparison.OrdinalIgnoreCase)
                    && verReply.Length >= "JALREVEL XX".Length)
                {
                    string verString = verReply.Substring("JALREVEL ".Length, 2);

                    int verInt;
                    // Only the two characters after the prefix are parsed, so a reply such as
                    // "JALREVEL 3A" fails and the method returns false.
                    if (Int32.TryParse(verString, out verInt))
                    {
                        // ToString("0.0") follows the current culture, so the decimal separator
                        // may be a comma.
                        version = "JALREVEL " + ((double)verInt / 10).ToString("0.0");
                        found = true;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Used when 'V' gets no usable answer. If there are no .4fn files the unit is taken as
        /// 2.0. If there is a Startup.4fn, its first 512 bytes give the version. If that download
        /// fails, "JALREVEL 0.0" is reported and the method still returns true.
        /// </summary>
        private bool GetJalreVelVersion(ref string version)
        {
            // JALREVEL easy replys an JALREVEL identifier on the V command
            if (GetEasyVersion(ref version))
            {
                return true;
            }

            // Older ERADs don't reply to Version
            bool ret;
            string[] dir;

            // Presume JALREVEL 2.0
            ret = GetFileList("*.4fn", out dir);
            Progress = 40;

            if (ret)
            {
                // 3.0 or 4.0, load startup.4fn and get tool version
                if (ListContains(dir, "Startup.4fn", true))
                {
                    Progress = 50;

                    byte[] startupData;
                    // Only the first 512 bytes are requested, and JALREVELVersionParser reads the
                    // version from them.
                    if (DownloadFile("Startup.4fn", 512, out startupData))
                    {
                        double intVersion = JALREVELVersionParser.GetVersionFromStartupFile(startupData);
                        Progress = 70;

                        version = "JALREVEL " + intVersion.ToString("0.0");
                    }
                    else
                    {
                        version = "JALREVEL 0.0";
                    }
                }
                else
                {
                    version = "JALREVEL 2.0";
                }
            }

            Progress = 100;

            if (!ret)
            {
                LastError = "Communications Failed";
            }

            return ret;
        }

        /// <summary>
        /// Sends 'T' with acknowledgement waiting turned off, up to six attempts, and turns waiting
        /// back on afterward. Returns true on the first reply.
        /// </summary>
        private bool CheckSmartmult()
        {
            byte tryCount;
            int dataRead;
            byte[] rxData = new byte[100];
            tryCount = 0;

            bool ret = false;

            Comms.WaitAck = false;
            while (tryCount++ <= MAX_RETRIES && !Stop)
            {
                Comms.Flush();
                Comms.SendCommand('T', "");
                if (GetReply('T', out dataRead, rxData, false))
                {
                    ret = true;
                    break;
                }
            }

            Comms.WaitAck = true;

            return ret;
        }

        /// <summary>
        /// Reads the serial number without the Device comparison, then the version.
        /// </summary>
        public bool GetDeviceDetails(out string serialNum, out string version, out NormeTec.DeviceMatch match)
        {
            return GetDeviceDetails(out serialNum, out version, out match, true);
        }

        /// <summary>
        /// match stays NotAMatch unless both the serial number and the version were obtained.
        /// </summary>
        public bool GetDeviceDetails(out string serialNum, out string version, out NormeTec.DeviceMatch match, bool getSN)
        {
            version = "";
            serialNum = "";
            match = NormeTec.DeviceMatch.NotAMatch;
            bool ret;

            // With getSN false, the value already in SerialNumber is reported, which is what
            // CheckDeviceSerialNum relies on.
            if (getSN)
            {
                ret = GetSerialNum(false);
            }
            else
            {
                ret = true;
            }
            if (ret)
            {
                serialNum = SerialNumber;
                ret = GetJalreVelVersion(ref version);
                if (ret)
                {
                    match = NormeTec.DeviceMatch.Match;
                }
            }
            return ret;
        }

        /// <summary>
        /// Lists FileWildCard and deletes each match, stopping at the first failed delete. Progress
        /// is set before each delete, so four files show 0, 25, 50 and 75. An empty listing returns
        /// true without sending any delete.
        /// </summary>
        public bool DeleteFiles()
        {
            bool ret;
            string[] fileList = new string[0];

            Status = "Searching for Files";
            ret = GetFileList(FileWildCard, out fileList);
            if (!ret)
            {
                LastError = "Failed to get file list";
            }

            if (ret)
            {
                Progress = 0;
                for (int i = 0; i < fileList.Length; i++)
                {
                    Progress = (i * 100) / (fileList.Length);
                    if (DeleteFile(fileList[i]) == false)
                    {
                        ret = false;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Replaces the contents of FilesToTransfer only when the listing succeeds. FilesToTransfer
        /// must already exist, since Clear is called on it.
        /// </summary>
        public bool GetFilenames()
        {
            bool ret;
            string[] fileList;

            Status = "Searching for Files";
            ret = GetFileList(FileWildCard, out fileList);
            if (ret)
            {
                FilesToTransfer.Clear();
                if (fileList != null)
                {
                    FilesToTransfer.AddRange(fileList);
                }
            }

            return ret;
        }

        /// <summary>
        /// Saves every file matching FileWildCard into FilePath, creating the folder first. Each
        /// name is placed through GetLocalFilePath, and no header lines are added.
        /// </summary>
        public bool DownloadFiles()
        {
            bool ret;
            string[] fileList = new string[0];

            Status = "Searching for Files";
            ret = GetFileList(FileWildCard, out fileList);
            if (!ret)
            {
                LastError = "Failed to get file list";
            }

            if (ret)
            {
                if (!Directory.Exists(FilePath))
                {
                    Directory.CreateDirectory(FilePath);
                }

                string file;

                // One failed download or save stops the loop and makes the result false. Files
                // already written stay on disk.
                foreach (string filename in fileList)
                {
                    Progress = 0;

                    if (DownloadIndividualFile(filename, out file))
                    {
                        StreamWriter output = null;
                        try
                        {
                            // LastError is set before opening the file, so if opening or writing
                            // throws, the outcome message names the disk step.
                            LastError = "Failed to write file to disk";
                            // The text holds one character per byte, and Latin-1 turns each back into that byte.
                            output = new StreamWriter(GetLocalFilePath(filename), false, System.Text.Encoding.GetEncoding(28591));
                            output.Write(file);

                            ret = true;
                        }
                        catch
                        {
                            ret = false;
                            break;
                        }
                        finally
                        {
                            if (output != null)
                            {
                                output.Close();
                            }
                        }
                    }
                    else
                    {
                        ret = false;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Moves IndividualFile from the device to disk. The device copy is deleted only after the
        /// local write succeeded, so a failed write leaves it in place.
        /// </summary>
        public bool DownloadOneFile()
        {
            bool ret = false;

            Status = "Downloading File to PC: " + IndividualFile;
            Progress = 0;

            string file;
            if (DownloadIndividualFile(IndividualFile, out file))
            {
                try
                {
                    // The text holds one character per byte, and Latin-1 turns each back into that byte.
                    byte[] dataBytes = System.Text.Encoding.GetEncoding(28591).GetBytes(file);
                    string destinationOfFile = GetLocalFilePath(IndividualFile);
                    LastError = "Failed to write file to disk";
                    System.IO.File.WriteAllBytes(destinationOfFile, dataBytes);
                    ret = true;
                }
                catch { }
                // If the write threw, the exception was swallowed and ret is still false, so no
                // delete is sent.
                if (ret)
                {
                    Status = "Deleting File from JALREVEL Control: " + IndividualFile;
                    if (DeleteFile(IndividualFile))
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Resolves fileName under FilePath, or under the current directory when FilePath is empty,
        /// and throws IOException when the result falls outside that folder. The base gets a
        /// trailing separator before the prefix test, so C:\out does not accept C:\out2\x. A name
        /// "..\x" under C:\out resolves to C:\x and is refused. The test ignores case.
        /// </summary>
        private string GetLocalFilePath(string fileName)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(FilePath) ? "." : FilePath);
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("File name is outside the destination folder: " + fileName);
            }
            return fullPath;
        }

        /// <summary>
        /// Same as the three-argument form with open set to true.
        /// </summary>
        public bool Go(InteractWithToolDelegate interact, string successMessage)
        {
            return Go(interact, successMessage, true);
        }

        /// <summary>
        /// Runs interact between Reset and the outcome Status, with the same cancel, error and
        /// success rules as the other entry points. With open false the link is neither connected
        /// nor flushed, so it must already be open, yet the finally block still closes it.
        /// </summary>
        public bool Go(InteractWithToolDelegate interact, string successMessage, bool open)
        {
            try
            {
                bool success = false;
                Reset();

                Status = "Please Wait: Connecting...";

                if (open)
                {
                    Comms.Connect();
                }

                // Flush out any anomalies
                Comms.IO.WriteTimeout = 1000;

                if (open)
                {
                    Comms.Flush();
                }

                if (interact())
                {
                    success = true;
                }

                if (Stop)
                {
                    Status = "Cancelled by user";
                    success = false;
                }
                else if (success == false)
                {
                    Status = "ERROR: " + LastError;
                }
                else
                {
                    Status = successMessage;
                }

                return success;

            }
            catch (Exception ex)
            {
                Status = ex.Message;
                return false;
            }
            finally
            {
                try
                {
                    if (Comms != null)
                    {
                        Comms.Close();
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// DeleteFiles, GetFilenames, DownloadFiles, DownloadOneFile, TransferFiles and
        /// CloseLogFiles all fit this parameterless bool signature.
        /// </summary>
        public delegate bool InteractWithToolDelegate();
        #endregion

    }
}
