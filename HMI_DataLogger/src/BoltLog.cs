/*
 * Parses one bolt log line into typed values. PopulateFromLocalData has ParseString check the line
 * length against the known formats, split the line into tokens and pass each token, with its
 * expected ID and type, to ParseElement. Numeric tokens go into the Data array, while status,
 * timestamp and string tokens are written straight to properties. SaveData then copies Data slots
 * into the named numeric properties, and it runs only when every token parsed. Batch lines carry a
 * bolt number in token 0; other lines skip that token.
 */
using System;

namespace HMI_DataLogger
{
    internal class BoltLog
    {
        /// <summary>
        /// Sizes both Data and DataIDs; the longest format uses all 16 positions.
        /// </summary>
        private const int MAX_DATA_ELEMENTS = 16;
        /// <summary>
        /// Slot i holds numeric token i of the line; ParseString leaves slots for status, timestamp
        /// and string tokens unwritten.
        /// </summary>
        private ushort[] Data;

        public ushort SetTorque { get; private set; }
        public ushort ActualTorque { get; private set; }
        public ushort SetAngle { get; private set; }
        public ushort ActualAngle { get; private set; }
        public ushort ActualAngleTorque { get; private set; }
        public ushort Units { get; private set; }
        public string Status { get; private set; }
        public string WorkerID { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public ushort BoltNum { get; private set; }
        public bool IsBatch { get; private set; }
        public string HandleSerialNumber { get; private set; }
        public string PullDuration { get; private set; }
        public string TorqueSource { get; private set; }
        public ushort MotorTorque { get; private set; }
        public string X2 { get; private set; }
        public string X3 { get; private set; }

        public BoltLog()
            : this(false)
        { }

        /// <summary>
        /// Position i is the ID that token i must start with. ParseString uses the same index for
        /// the token, the ID and the Data slot, so reordering breaks the mapping. "TS" appears at 8
        /// and 12, and the type chosen from the index decides whether it becomes TimeStamp or
        /// TorqueSource.
        /// </summary>
        private string[] DataIDs = new string[MAX_DATA_ELEMENTS] { "BID", "UNITS", "ST", "APT", "SA", "AA", "AAT", "STAT", "TS", "W", "SN","PD","TS","X1","X2","X3"};
        // As we move to higher resolution and time stamps with seconds,
        // the bolt log increased in length. We need to check for bolts with all supported versions of log length.
        private readonly int[] EXPECTED_LENS = new int[4] { 85, 103, 126, 153 };
        /// <summary>
        /// Paired by index with EXPECTED_LENS: a 126-character line has 13 tokens to parse, and a
        /// 153-character line has all 16.
        /// </summary>
        private readonly int[] NUM_DATA_ELEMENTS = new int[4] { 9, 10, 13, 16 };

        /// <summary>
        /// Selects how ParseElement stores a matched token's value: in a Data slot, in Status, in
        /// TimeStamp, or in one of the string properties.
        /// </summary>
        private enum DataType { DATA, STATUS, TIMESTAMP, STRING }

        /// <summary>
        /// WorkerID starts empty so it is not null when the line has no W token; the new Data array
        /// starts zeroed.
        /// </summary>
        public BoltLog(bool isBatch)
        {
            this.WorkerID = "";
            this.IsBatch = isBatch;
            this.Data = new ushort[MAX_DATA_ELEMENTS];
        }

        public bool PopulateFromLocalData(string logString)
        {
            // The && short-circuits, so a failed parse leaves the numeric properties unchanged.
            // Strings, status and timestamp from tokens before the failing one are already set.
            return (ParseString(logString) && SaveData());
        }

        private bool SaveData()
        {
            try
            {
                if (this.IsBatch)
                {
                    // Only batch lines parse token 0, so BoltNum keeps its default for other
                    // lines.
                    this.BoltNum = this.Data[0];

                }
                this.Units = this.Data[1];
                this.SetTorque = this.Data[2];
                this.ActualTorque = this.Data[3];
                this.SetAngle = this.Data[4];
                this.ActualAngle = this.Data[5];
                this.ActualAngleTorque = this.Data[6];
                // Only 16-token lines fill slot 13. Shorter formats leave the value from any
                // earlier parse on this instance, which is zero on a new one.
                this.MotorTorque = this.Data[13];
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        private bool ParseElement(string element, string dataID, ref ushort data, DataType dataType)
        {
            int temp = 0;
            int position;
            string tenths;
            bool resultPP = false;

            // Compares only the first dataID.Length characters, ignoring case, and then requires
            // the colon directly after the ID. For example, "ST:250" with ID "ST" matches, ':' is
            // at index 2, which equals the ID length, and the value is "250".
            if (String.Compare(element, 0, dataID, 0, dataID.Length, true) == 0)
            {
                position = element.IndexOf(':');
                if (position == dataID.Length)
                {
                    position++;
                    switch (dataType)
                    {
                        case DataType.STRING:
                            if (dataID == "W")
                                this.WorkerID = element.Substring(position);
                            else if (dataID == "SN")
                                this.HandleSerialNumber = element.Substring(position);
                            else if (dataID == "PD")
                            {
                                // A numeric pull duration is read as tenths, so "123" becomes
                                // "12.3" and "5" becomes ".5". A non-numeric value is kept as it
                                // stands.
                                bool parsed = Int32.TryParse(element.Substring(position), out temp);
                                if (parsed)
                                {
                                    tenths = temp.ToString();
                                    PullDuration = tenths.Substring(0, tenths.Length-1) + "." + tenths.Substring(tenths.Length-1, 1);
                                }
                                else
                                {
                                    PullDuration = element.Substring(position);
                                }
                            }
                            else if (dataID == "TS")
                                this.TorqueSource = element.Substring(position);
                            else if (dataID == "X2")
                                this.X2 = element.Substring(position);
                            else if (dataID == "X3")
                                this.X3 = element.Substring(position);

                            // Any string value counts as success, an empty one included, even when
                            // the ID matches none of the branches above.
                            resultPP = true;
                            break;
                        case DataType.STATUS:
                            this.Status = element.Substring(position);
                            resultPP = true;
                            break;
                        case DataType.DATA:
                            try
                            {
                                // Values above 65535 leave resultPP false and fail the line.
                                // Negative values clamp to 0. Non-numeric or out-of-int text
                                // throws, and the catch turns that into false.
                                temp = Int32.Parse(element.Substring(position));
                                if (temp <= ushort.MaxValue)
                                {
                                    if (temp < 0)
                                        data = 0;
                                    else
                                        data = (ushort)temp;
                                    resultPP = true;
                                }
                            }
                            catch (Exception e) { }
                            break;
                        case DataType.TIMESTAMP:
                            try
                            {
                                // Expects two-digit hour, minute, second, month, day and year with
                                // no separators; the null provider means the current culture.
                                this.TimeStamp = DateTime.ParseExact(element.Substring(position), "HHmmssMMddyy", null);
                                resultPP = true;
                            }
                            catch (Exception e) { }
                            break;
                    }
                }
            }

            return (resultPP);
        }

        private bool CheckStringLength(string sData, out int iNumDataElements)
        {
            // Check if string is one of the many expected lengths. If so, set the appropriate
            // iNumDataElements and return true;

            bool retVal = false;

            iNumDataElements = 0;
            // Batch lines start at index 1, so the 85-character format is accepted only for
            // non-batch lines. A non-batch line of 103 characters gives 10 elements.
            int iIndex = (this.IsBatch) ? 1 : 0;
            for (; iIndex < EXPECTED_LENS.Length; iIndex++)
            {
                if (sData.Length == EXPECTED_LENS[iIndex])
                {
                    iNumDataElements = NUM_DATA_ELEMENTS[iIndex];
                    retVal = true;
                }
            }

            return retVal;
        }

        private bool ParseString(string logString)
        {
            string[] bits;
            int numDataElements;//Set for number of elements in the new bolt log format
            DataType dataElementType;
            bool resultPS = false;

            if (CheckStringLength(logString, out numDataElements) == true)
            {
                string[] separators = new string[16] { " ", "  ", "   ", "    ", "     ", "      ", "       ", "        ", 
                                                       "         ", "          ", "          ", "           ", "            ", "             ", "              ", "               " };
                // With RemoveEmptyEntries, any run of spaces acts as a single break; tabs do not
                // split tokens.
                bits = logString.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // Extra tokens beyond numDataElements are allowed and ignored.
                if (bits.Length >= numDataElements)
                {
                    resultPS = true;

                    // Non-batch lines skip token 0 but still index from the same array, so
                    // bits[i], DataIDs[i] and Data[i] stay aligned.
                    int i = (this.IsBatch) ? 0 : 1;
                    for (; i < numDataElements; i++)
                    {
                        // The type comes from the index: 7 is status, 8 is the timestamp, 9 to 12,
                        // 14 and 15 are strings, and 0 to 6 and 13 are numeric.
                        if (i == 8)
                            dataElementType = DataType.TIMESTAMP;
                        else if (i == 7)
                        {
                            dataElementType = DataType.STATUS;
                        }
                        else if (i == 9)
                        {
                            dataElementType = DataType.STRING;
                        }
                        else if (i == 10)
                        {
                            dataElementType = DataType.STRING;
                        }
                        else if (i == 11)
                        {
                            dataElementType = DataType.STRING;
                        }
                        else if (i == 12)
                        {
                            dataElementType = DataType.STRING;
                        }
                        else if (i == 14)	// New fields: X2, X3
                        {
                            dataElementType = DataType.STRING;
                        }
                        else if (i == 15)
                        {
                            dataElementType = DataType.STRING;
                        }
                        else
                        {
                            dataElementType = DataType.DATA;
                        }
                        // The Data slot is passed by ref so numeric values land directly in it.
                        // The first failing token stops the loop, and earlier tokens stay stored.
                        if (ParseElement(bits[i], DataIDs[i], ref this.Data[i], dataElementType) == false)
                        {
                            resultPS = false;
                            break;
                        }
                    }
                }
            }

            return (resultPS);
        }
    }
}
