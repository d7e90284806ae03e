/*
 * Builds the fixed status part of a data block's SCL code. AddSignal or AddSignalRange fills
 * SignalList with three 16-byte input byte arrays. SclDataBlock.ToSclCode then calls ToSclCode
 * after its own DWORD alignment and adds the returned code and lengths to its totals.
 */
using System;
using System.Collections.Generic;
using Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode;

namespace SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode
{
    public class SclStatus
    {
        /// <summary>
        /// Stays null until AddSignal or AddSignalRange runs, and ToSclCode then returns empty code
        /// and zero lengths.
        /// </summary>
        public List<SclSignal> SignalList { get; set; }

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
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            var handler = ProgressChanged;
            if (handler != null)
                handler(progressMessage);
        }

        /// <summary>
        /// A null or empty list is replaced by the three fixed status arrays, while a filled list
        /// is left as it is. The passed signal is never stored, so repeated calls add nothing.
        /// </summary>
        public void AddSignal(SclSignal signal)
        {
            if (SignalList == null
                || SignalList.Count == 0)
                SignalList = new List<SclSignal>()
                        {
                        new SclSignal()
                            {
                            // Each array is 16 bytes, which matches the step of 16 that ToSclCode
                            // adds to the offset for each signal.
                            SclDataType = "ARRAY[0..15] of Byte",
                            SignalLength = 16,
                            SignalName = "SlaveConfig",
                            SignalType = "input"
                            },
                        new SclSignal()
                            {
                            SclDataType = "ARRAY[0..15] of Byte",
                            SignalLength = 16,
                            SignalName = "SlaveState",
                            SignalType = "input"
                            },
                        new SclSignal()
                            {
                            SclDataType = "ARRAY[0..15] of Byte",
                            SignalLength = 16,
                            SignalName = "SlaveDiag",
                            SignalType = "input"
                            }
                        };
        }

        public void AddSignalRange(IEnumerable<SclSignal> signalList)
        {
            if (SignalList == null
                || SignalList.Count == 0)
                AddSignal(null);
        }

        /// <summary>
        /// currentSignals is a struct copy, so raising its lengths only moves the offsets of later
        /// signals here and never changes the caller's values. With an input length of 24, the
        /// arrays get offsets 24, 40 and 56, and the returned InputCodeLength is 48.
        /// </summary>
        public SclCodeHelper.InputOutputSignals ToSclCode(SclCodeHelper.InputOutputSignals currentSignals)
        {
            var inOutCodeLines = new SclCodeHelper.InputOutputSignals()
            {
                InputSignalCode = string.Empty,
                OutputSignalCode = string.Empty
            };

            if(SignalList == null)
                return inOutCodeLines;

            // for each signal in List of Signals
            foreach (var s in SignalList)
            {
                // The match is case sensitive, and any other type is skipped with no code or
                // length.
                switch (s.SignalType)
                {
                    case "input":
                        inOutCodeLines.InputSignalCode += s.ToSclCode(false  ,currentSignals.InputCodeLength);
                        currentSignals.InputCodeLength += 16;

                        inOutCodeLines.InputCodeLength += s.SignalLength;
                        break;

                    case "output":
                        inOutCodeLines.OutputSignalCode += s.ToSclCode(false, currentSignals.OutputCodeLength);
                        currentSignals.OutputCodeLength += 16;

                        inOutCodeLines.OutputCodeLength += s.SignalLength;
                        break;
                }
            }

            return inOutCodeLines;
        }
    }
}
