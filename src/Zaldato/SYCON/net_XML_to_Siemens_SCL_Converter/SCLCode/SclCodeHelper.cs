using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode
{
    /// <summary>
    /// Holds the shared type tables, the fill-byte generator and the name escaping used by the data
    /// block, the signals and the status.
    /// </summary>
    public class SclCodeHelper
    {
        /// <summary>
        /// Needed to pass progress-messages to upper application
        /// </summary>
        /// <param name="progressMessage"></param>
        public delegate void OnProgressChanged(string progressMessage);

        /// <summary>
        /// The lengths are doubles because a BOOL counts as 0.1 byte; the integer part is the byte
        /// offset and the fraction is the bit-packing state.
        /// </summary>
        public struct InputOutputSignals
        {

            public double InputCodeLength;
            public string InputSignalCode;

            public double OutputCodeLength;
            public string OutputSignalCode;
        }

        /// <summary>
        /// A Dictionary which contains all XML-DataTypes and Link to needed SCL-Code-Equivalent
        /// </summary>
        internal static readonly Dictionary<string, string> InputOutputMapping = new Dictionary<string, string>()
                                                                                    {{"bit", "BOOL"},
                                                                                    {"byte", "BYTE"},
                                                                                    {"signed8", "BYTE"},
                                                                                    {"unsigned8", "BYTE"},
                                                                                    {"word", "WORD"},
                                                                                    {"signed16", "INT"},
                                                                                    {"unsigned16", "WORD"},
                                                                                    {"signed24", "ARRAY[0..2] of Byte"},
                                                                                    {"unsigned24", "ARRAY[0..2] of Byte"},
                                                                                    {"dword", "DWORD"},
                                                                                    {"signed32", "DINT"},
                                                                                    {"unsigned32", "DWORD"},
                                                                                    {"signed40","ARRAY[0..4] of Byte"},
                                                                                    {"unsigned40","ARRAY[0..4] of Byte"},
                                                                                    {"signed48", "ARRAY[0..5] of Byte"},
                                                                                    {"unsigned48", "ARRAY[0..5] of Byte"},
                                                                                    {"signed56","ARRAY[0..6] of Byte"},
                                                                                    {"unsigned56","ARRAY[0..6] of Byte"},
                                                                                    {"lword", "ARRAY[0..7] of Byte"},
                                                                                    {"signed64","ARRAY[0..7] of Byte"},
                                                                                    {"unsigned64","ARRAY[0..7] of Byte"},
                                                                                    {"real32", "REAL"},
                                                                                    {"real64", "ARRAY[0..7] of Byte"},
                                                                                    {"string", "STRING"},
                                                                                    {"wstring", "STRING"}
                                                                                    };

        /// <summary>
        /// A Dictionary which contains all SCL-DataTypes Link to needed inputOutput-Bytes-size
        /// </summary>
        internal static readonly Dictionary<string, double> OutputVariableLength = new Dictionary<string, double>()
                                                                                       {{"BOOL", 0.1}, // special case: another bools can be map into the same byte afterwards
                                                                                        {"BYTE", 1},
                                                                                        {"CHAR", 1},
                                                                                        {"DINT", 4},
                                                                                        {"DWORD", 4},
                                                                                        {"INT", 2},
                                                                                        {"REAL", 4},
                                                                                        {"STRING", 4}, // depends if DWORD aligned: STRING(2 bytes) + 2 "fill-bytes" :: ELSE :: STRING(2 bytes)
                                                                                        {"WORD", 2}
                                                                                       };

        /// <summary>
        /// Converts an SCL-array definition, for example "ARRAY[0..1] of Byte" into a SignalLength
        /// </summary>
        /// <param name="sclArray"></param>
        /// <returns></returns>
        internal static UInt32 ExctractArrayLength(string sclArray)
        {
            // This takes the text between ".." and "]". Input without ".." throws an index
            // exception here.
            var splittedSclArray = Regex.Split(sclArray, "\\.\\.")[1];

            splittedSclArray = Regex.Split(splittedSclArray, "\\]")[0];

            // The arrays start at 0, so the element count is the upper bound plus one. For example,
            // "ARRAY[0..2] of Byte" gives 3. A failed parse gives 0.
            return UInt32.TryParse(splittedSclArray, out var r) ? r + 1 : 0;
        }

        /// <summary>
        /// Generates new Text with a variable count of "fill_x : BYTE" placeholder variables
        /// </summary>
        /// <param name="amount"> count of "fill_x : BYTE" placeholder variables </param>
        /// <param name="comment"></param>
        /// <param name="fillByteCounter"> current number for the next fill byte </param>
        /// <returns> "fill_x : BYTE" x = fillByteCounter </returns>
        internal static string GenerateFillBytes(int amount, string comment, ref uint fillByteCounter)
        {
            string output = string.Empty;

            // amount becomes an end value, so the names continue on from the counter. For example,
            // counter 5 with amount 3 writes dummy_5 to dummy_7 and leaves the counter at 8.
            amount += (int)fillByteCounter;

            for (; fillByteCounter < amount; fillByteCounter++)// go on(!) counting
            {
                output += string.Format("      dummy_{0} : BYTE; // {1}{2}", fillByteCounter, comment, Environment.NewLine);
            }
            return output;
        }

        /// <summary>
        /// Splits a checksum md5 into seperate Bytes and converts it into an StringArray 
        /// </summary>
        /// <param name="md5CheckSum"></param>
        /// <returns></returns>
        public static string[] ConvertMd5ChecksumToByteArray(string md5CheckSum)
        {
            if (string.IsNullOrWhiteSpace(md5CheckSum))
                return null;

            Regex rgx = new Regex("[^a-zA-Z0-9]");
            // Separators are stripped, so "ab-cd" becomes "ABCD" and then splits into "AB" and
            // "CD". With an odd length, the last single character is dropped.
            var escapedMd5CheckSum = rgx.Replace(md5CheckSum.ToUpper(), string.Empty);

            // This rechecks the raw input, not the stripped result, so input made only of
            // separators gives an empty array rather than null.
            if (string.IsNullOrWhiteSpace(md5CheckSum))
                return null;

            return Enumerable.Range(0, escapedMd5CheckSum.Length / 2).Select(i => escapedMd5CheckSum.Substring(2 * i, 2)).ToArray();
        }

        /// <summary>
        /// Escapes invalid characters in name of SCL-Code
        /// </summary>
        internal static string EscapeForSclCode(string sclCode)
        {
            // remove all invalid chars     
            Regex rgx_invalid = new Regex("[^a-zA-Z0-9_]");

            // Each invalid character becomes "_", for example "Temp °C" becomes "Temp__C".
            sclCode = rgx_invalid.Replace(sclCode, "_");

            // make sure there are not two consecutive "_" within name  
            sclCode = sclCode.Replace("__", "_"); // do it twice to be, robust

            // Each pass shrinks runs of underscores, so a run of up to four ends as a single one
            // while longer runs can keep two.
            sclCode = sclCode.Replace("__", "_"); // do it twice to be, robust                                        

            return sclCode;
        }
    }

    /// <summary>
    /// A single I/O variable. Its SCL type and byte length are derived whenever XmlDataType is set.
    /// </summary>
    public class SclSignal
    {

        /// <summary>
        /// Needed to pass progress-messages to upper application
        /// </summary>
        /// <param name="progressMessage"></param>
        public event SclCodeHelper.OnProgressChanged ProgressChanged;

        /// <summary>
        /// Raises the ProgressChanged-event
        /// </summary>
        /// <param name="progressMessage"></param>
        protected virtual void OnProgressChanged(string progressMessage)
        {
            var handler = ProgressChanged;
            if (handler != null)
                handler(progressMessage);
        }

        /// <summary>
        /// Type of the current Signal: "input", "output"
        /// </summary>
        public string SignalType { get; set; }

        /// <summary>
        /// Name of the Signal
        /// </summary>
        public string SignalName { get; set; }

        /// <summary>
        /// Name of the Module in which Signal is located
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// SCL-DataType of the Signal e.g. "BYTE"
        /// </summary>
        public string SclDataType
        {
            get { return sclDataType; }
            internal set { sclDataType = value; }
        }
        private string sclDataType;

        /// <summary>
        /// SCL-code length of the signal in bytes
        /// </summary>
        public double SignalLength
        {
            get { return signalLength; }
            internal set { signalLength = value; }
        }
        private double signalLength;

        /// <summary>
        /// XML-DataType of the Signal e.g. "UNSIGNED8"
        /// </summary>
        public string XmlDataType
        {
            get { return xmlDataType; }
            set
            {
                xmlDataType = value;
                ConvertDataType(); // convert xmlDataType into a sclDataType if xmlDataType has been set
            }
        }
        private string xmlDataType;

        /// <summary>
        /// Access-path of the Variable inside STANDARD I/O
        /// </summary>
        public double SignalAccessPath { get; set; }

        /// <summary>
        /// Converts the Signal into SclCode and returns it
        /// </summary>
        public string ToSclCode(bool useModuleNames, double currentOffset)
        {
            string sclCode = string.Empty;

            if (string.IsNullOrWhiteSpace(sclDataType))
            {
                OnProgressChanged(string.Format("Error: Unknown or Empty DataType: \"{0}\"", XmlDataType));
                return string.Empty;
            }

            // A zero length still writes the declaration, but prefixed with "// Error: " so that
            // the line becomes an SCL comment.
            if (SignalLength == 0)
            {
                sclCode = "// Error: ";
            }

            string signalName = GenerateSignalName(useModuleNames);
            // The invariant culture keeps the decimal point, so an offset such as 3.5 is not
            // written as "3,5".
            sclCode += string.Format(System.Globalization.CultureInfo.InvariantCulture, "      {0} : {1}; // Offset(XML/SCL): {2}/{3}; XML Type: {4}{5}", signalName, SclDataType, Math.Round(SignalAccessPath, 1), Math.Round(currentOffset, 1), XmlDataType, Environment.NewLine);

            return sclCode;
        }

        /// <summary>
        /// Converts a given signalAccessPath(UNSIGNED32.Startbit) and saves the converted raw value into the SignalAccessPath-member
        /// </summary>
        /// <param name="signalAccessPath"></param>
        public void SetSignalAccessPathFromString(string signalAccessPath)
        {
            // A parse failure leaves 0, which silently places the signal at offset 0. The fraction
            // carries the bit, for example "3.5" means byte 3, bit 5.
            float.TryParse(signalAccessPath, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var asp);

            SignalAccessPath = asp;
        }

        private void ConvertDataType()
        {
            // A null XmlDataType would throw from the dictionary lookup.
            SclCodeHelper.InputOutputMapping.TryGetValue(XmlDataType, out string sclDataType);
            SclDataType = sclDataType;

            if (sclDataType == null)
            {
                // Handlers are usually attached only in AddSignal, which happens after the
                // properties are set, so this error normally reaches no one.
                if(ProgressChanged != null)
                    OnProgressChanged(string.Format("Error: Wrong or Unknown dataType: {0}", XmlDataType));

                signalLength = 0;
                SclDataType = string.Empty;
                return;
            }

            if (sclDataType.StartsWith("ARRAY"))
            {
                signalLength = SclCodeHelper.ExctractArrayLength(sclDataType);
                return;
            }

            SclCodeHelper.OutputVariableLength.TryGetValue(sclDataType, out double sl);

            SignalLength = sl;
        }

        private string GenerateSignalName(bool useModuleNames)
        {
             var escSignalName = string.Empty;

            if (useModuleNames && ModuleName != null)
            {
                escSignalName = string.Format("{0}_",  ModuleName);

            }

            escSignalName += SignalName;
            // remove all invalid chars     
            escSignalName = SclCodeHelper.EscapeForSclCode(escSignalName);
            return escSignalName;
        }
    }
}
