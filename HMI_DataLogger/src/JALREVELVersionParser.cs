/*
 * Works out a device software version from the raw bytes of a startup file.
 * GetVersionFromStartupFile first looks for fixed ASCII markers that map straight to 2.0 or 2.5.
 * Failing those, GetVersionString pulls out a zero-terminated text starting with the version
 * prefix, joining on further pieces that follow a special byte sequence, and the number in that
 * text is scaled down by ten. The byte-array extensions at the end supply the single-byte and
 * multi-byte searches both steps use.
 */
using System;
using System.Linq;
using System.Text;

namespace HMI_DataLogger
{
    class JALREVELVersionParser
    {
        /// <summary>
        /// Byte sequence that, when it starts immediately after a piece's terminating zero, marks
        /// that the version text carries on in a further piece.
        /// </summary>
        static readonly byte[] CONCAT_STRING = new byte[] { 36, 1, 22, 104, 247, 255, 52 };
        static readonly String[] VERSION_20_STRINGS = new String[] {   "HMI Version", 
                                                                    "JALREVEL-S HMI", 
                                                                    "Touch Version 20" };
        static readonly String[] VERSION_25_STRINGS = new String[] { "Touch Version 25"};
        static readonly String VERSION_STRING_START = "Touch Version";


        private static Boolean ContainsString(byte[] data, String strToCheck)
        {
            byte[] stringBytes = System.Text.Encoding.ASCII.GetBytes(strToCheck);
            // ASCII encoding makes this an exact byte match, and a match anywhere in the buffer
            // counts.
            int stringIndex = data.IndexOfSequence(stringBytes, 0);

            if (stringIndex >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null when the prefix is missing or has no terminating zero after it.
        /// </summary>
        private static String GetVersionString(byte[] data)
        {
            String versionString = null;
            int startIndex;
            int endIndex = -1;

            // Find the beginning of the version string
            startIndex = data.IndexOfSequence(System.Text.Encoding.ASCII.GetBytes(VERSION_STRING_START), 0);

            if (startIndex >= 0)
            {
                // Find the end of the version
                endIndex = data.IndexOf(0, startIndex);
            }

            if ((startIndex >= 0) && (endIndex >= 0))
            {
                versionString = System.Text.Encoding.ASCII.GetString(data, startIndex, (endIndex - startIndex));

                // Keep appending until we don't find any more special characters
                Boolean check;

                do
                {
                    // Check for the special string
                    startIndex = data.IndexOfSequence(JALREVELVersionParser.CONCAT_STRING, endIndex);

                    // Only a sequence starting exactly one byte past the zero continues the text;
                    // one found further on ends the loop.
                    if (startIndex == (endIndex + 1))
                    {
                        // Skips the special sequence plus one further byte to reach the next
                        // piece's first character.
                        startIndex += JALREVELVersionParser.CONCAT_STRING.Length + 1;

                        // Go to the next zero; without one (a cut-off piece) the text ends here.
                        endIndex = (startIndex <= data.Length) ? data.IndexOf(0, startIndex) : -1;
                        check = (endIndex >= 0);

                        // Continue copying
                        if (endIndex >= 0)
                        {
                            versionString += System.Text.Encoding.ASCII.GetString(data, startIndex, (endIndex - startIndex));
                        }
                    }
                    else
                    {
                        check = false;
                    }

                } while (check);
            }

            return versionString;
        }

        public static double GetVersionFromStartupFile(byte[] data)
        {
            double version = 0;

            // Fixed markers win over the parsed number, and the 2.0 list is checked before the 2.5
            // one.
            foreach (String searchString in VERSION_20_STRINGS)
            {
                if (ContainsString(data, searchString))
                {
                    return 2.0;
                }
            }

            foreach (String searchString in VERSION_25_STRINGS)
            {
                if (ContainsString(data, searchString))
                {
                    return 2.5;
                }
            }

            version = 0;

            String verString = GetVersionString(data);

            if (verString != null)
            {
                // Traced example: a text of "Touch Version 31.2" becomes " 31.2", then " 31" after
                // the cut at the dot; parsing accepts the leading space, giving 31 and then 3.1.
                // If parsing fails, TryParse leaves version at 0.
                verString = verString.Substring(JALREVELVersionParser.VERSION_STRING_START.Length);
                if (verString.IndexOf('.') >= 0)
                {
                    verString = verString.Substring(0, verString.IndexOf('.'));
                }

                if (double.TryParse(verString, out version))
                {
                    version /= 10;
                }
            }

            return version;
        }
    }

    public static class Extensions
    {
        public static int IndexOf(this byte[] buffer, byte pattern, int startIndex)
        {
            return Array.IndexOf(buffer, pattern, startIndex);
        }

        /// <summary>
        /// Returns the first index at or after startIndex where the whole pattern occurs, or -1. It
        /// jumps between occurrences of the pattern's first byte and stops once too few bytes
        /// remain for a full match; pattern needs at least one byte because pattern[0] is read.
        /// </summary>
        public static int IndexOfSequence(this byte[] buffer, byte[] pattern, int startIndex)
        {
            int found = -1;
            int i = Array.IndexOf<byte>(buffer, pattern[0], startIndex);

            while (i >= 0 && i <= buffer.Length - pattern.Length)
            {
                byte[] segment = new byte[pattern.Length];
                Buffer.BlockCopy(buffer, i, segment, 0, pattern.Length);

                if (segment.SequenceEqual<byte>(pattern))
                {
                    found = i;
                    break;
                }

                i = Array.IndexOf<byte>(buffer, pattern[0], i + 1);
            }
            return found;
        }
    }
}
