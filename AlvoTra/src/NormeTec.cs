using System;

namespace AlvoTra
{
    public class NormeTec
    {
        /// <summary>
        /// Unknown marks a device that has not been checked yet; update methods ignore such
        /// devices.
        /// </summary>
        public enum DeviceMatch
        {
            Match,                          //EXACT SERIAL NUMBER & VERSION NUMBER respectively
            NotAMatch,                      //did not find a required serial number and version for this device
            Unknown                         //Valid only in project - device has not been checked yet
        };                       //Specifies the type of match to expect

        public string UniqueID { get; set; }
        public string SerialNum { get; set; }
        public string Version { get; set; }
        public DeviceMatch Match { get; set; }
        public string ConnectionType { get; set; }
        public string ConnectionString { get; set; }


        /// <summary>
        /// Every string starts as "" so ToString and the update comparisons never meet null.
        /// </summary>
        public NormeTec()
        {
            UniqueID = "";
            SerialNum = "";
            Version = "";
            ConnectionType = "";
            ConnectionString = "";
            Match = DeviceMatch.Unknown;
        }

        /// <summary>
        /// Output depends on which fields are known, e.g. "SN: 1234 Ver: 2.0 Port: COM3"; missing
        /// parts fall back to the UniqueID.
        /// </summary>
        public override string ToString()
        {
            string returnString;
            if (SerialNum != "")
            {
                if (Version != "")
                {
                    returnString = String.Format("SN: {0} Ver: {1} Port: {2}", SerialNum, Version, ConnectionString.ToUpper());
                }
                else
                {
                    returnString = String.Format("(SN: {0}) (Version Unknown - {1}) (Port: {2})", SerialNum, UniqueID, ConnectionString.ToUpper());
                }
            }
            else
            {
                returnString = String.Format("(Serial Unknown) ({0})", UniqueID);
            }
            return returnString;
        }
    }
}
