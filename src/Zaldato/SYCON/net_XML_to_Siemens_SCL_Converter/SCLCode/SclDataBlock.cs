using SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode
{
    /// <summary>
    /// Collects the signals of one device and turns them into SCL declaration text, keeping input
    /// and output offsets apart. Signals should be sorted with SortSignals before ToSclCode,
    /// because gap and BOOL handling compare each signal with the one before it of the same type.
    /// </summary>
    public class SclDataBlock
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
            // The handler is copied into a local first so a subscriber removed between the null
            // check and the call cannot cause a null dereference.
            var handler = ProgressChanged;
            if (handler != null)
                handler(progressMessage);
        }

        /// <summary>
        /// Default-Ctor
        /// </summary>
        public SclDataBlock() { }

        private List<SclSignal> dataBlockSignals = new List<SclSignal>();

        /// <summary>
        /// List of all DataBlock-Signals
        /// </summary>
        public List<SclSignal> DataBlockSignals
        {
            get { return dataBlockSignals; }
            set { dataBlockSignals = value; }
        }

        /// <summary>
        /// Stats-Object of this Device
        /// </summary>
        public SclStatus Status
        {
            get { return status; }
            set
            {
                // Every assignment adds another subscription to the new status; the status it
                // replaces keeps its own.
                value.ProgressChanged += OnProgressChanged;// passes progressmessages from status to upper application
                status = value;
            }
        }
        private SclStatus status = new SclStatus();

        /// <summary>
        /// Checksum md5 as String-Array
        /// </summary>
        public string[] Md5CheckSum { get; set; }

        /// <summary>
        /// Name of this Datablock
        /// </summary>
        public string DataBlockName { get; set; }

        /// <summary>
        /// Adds a Signal to this Datablock-Object 
        /// </summary>
        /// <param name="signal"></param>
        public void AddSignal(SclSignal signal)
        {
            // Each call adds one more handler, so adding the same signal twice makes its messages
            // arrive twice.
            signal.ProgressChanged += OnProgressChanged;// passes progressmessages from signal to upper application
            DataBlockSignals.Add(signal);

            OnProgressChanged(string.Format("Found new Signal: {0}", signal.SignalName));
        }

        /// <summary>
        /// Adds a List of Signals to this Datablock-Object 
        /// </summary>
        public void AddSignalRange(IEnumerable<SclSignal> signalList)
        {
            foreach (var s in signalList)
                AddSignal(s);
        }

        /// <summary>
        /// Escapes DataBlock name for SclOutput and returns it
        /// </summary>
        /// <returns></returns>
        public string GetEscapedDataBlockName()
        {
            return SclCodeHelper.EscapeForSclCode(DataBlockName);
        }

        /// <summary>
        /// Converts a List of Signals into two List of SCL-Code-Lines for In and Outputs.
        /// Orders by AccessPath.
        /// </summary>
        /// <returns></returns>
        public SclCodeHelper.InputOutputSignals ToSclCode(bool useModuleNames)
        {
            // The counter is shared by every fill-byte generator in this conversion so that dummy_
            // names stay unique across inputs, outputs and status alignment.
            uint fillByteCounter = 0; // how many fill bytes do we need?
            // Create SCL-Code for Signal-Lists from Datablock
            var inOutSignals = GetCodeForSignalList(DataBlockSignals, useModuleNames, ref fillByteCounter);

            // make alignment for SDM/gateway devices status
            MakeAlignmentForStatus(ref inOutSignals, ref fillByteCounter);

            // Add SCL-Code for Signal-Lists from Status
            if (Status != null)
            {
                // Status.ToSclCode receives a copy of the struct, so the lengths it raises there
                // do not flow back; only the returned totals are added here.
                var statusSignals = Status.ToSclCode(inOutSignals);
                inOutSignals.InputSignalCode += statusSignals.InputSignalCode;
                inOutSignals.InputCodeLength += statusSignals.InputCodeLength;
                inOutSignals.OutputSignalCode += statusSignals.OutputSignalCode;
                inOutSignals.OutputCodeLength += statusSignals.OutputCodeLength;
            }

            return inOutSignals;
        }

        /// <summary>
        /// Sorts a given List of Signals 
        /// </summary>
        /// <returns></returns>
        private SclCodeHelper.InputOutputSignals GetCodeForSignalList(
            IEnumerable<SclSignal> signalList,
            bool useModuleName,
            ref UInt32 fillByteCounter,
            uint currentOffsetInput = 0,
            uint currentOffsetOutput = 0)
        {
            SclCodeHelper.InputOutputSignals inOutSignals = new
                SclCodeHelper.InputOutputSignals()
                {
                    InputCodeLength = currentOffsetInput,
                    OutputCodeLength = currentOffsetOutput
                };

            // -1 marks "no previous signal yet", so AllignCode inserts no gap bytes before the
            // first input or output.
            double nextOffsetInput = -1;
            double nextOffsetOutput = -1;

            // for each signal in List of Signals
            for (int i = 0; i < signalList.Count(); i++)
            {
                var variable = signalList.ElementAt(i);

                // first, check valid SignalType
                if (string.IsNullOrWhiteSpace(variable.SignalType))
                {
                    OnProgressChanged(string.Format("Error: Skipped Signal \"{0}\" because SignalType is not set", variable.SignalName));
                    continue; //not found
                }

                // Any type other than input or output is reported and leaves both offsets
                // unchanged.
                switch (variable.SignalType.ToLower())
                {
                    case "input":
                        AllignCode(ref inOutSignals.InputSignalCode, ref inOutSignals.InputCodeLength, ref fillByteCounter, nextOffsetInput, variable, signalList, i);

                        inOutSignals.InputSignalCode += variable.ToSclCode(useModuleName, inOutSignals.InputCodeLength);
                        // A BOOL adds 0.1, so eight consecutive BOOLs in one byte raise the length
                        // from 3.0 to about 3.8, and the next BOOL stays in the same byte.
                        inOutSignals.InputCodeLength += variable.SignalLength;

                        // This is the XML offset where the next signal would start if there were
                        // no gap; for example, a WORD at 4 gives 6.
                        nextOffsetInput = variable.SignalLength + variable.SignalAccessPath;
                        break;

                    case "output":
                        AllignCode(ref inOutSignals.OutputSignalCode, ref inOutSignals.OutputCodeLength, ref fillByteCounter, nextOffsetOutput, variable, signalList, i);

                        inOutSignals.OutputSignalCode += variable.ToSclCode(useModuleName, inOutSignals.OutputCodeLength);
                        inOutSignals.OutputCodeLength += variable.SignalLength;

                        nextOffsetOutput = variable.SignalLength + variable.SignalAccessPath;
                        break;

                    default:
                         OnProgressChanged(string.Format("Unknown or unsupported SignalType: {0}", variable.SignalType));
                        break;
                }
            }

            // A block's length is whole bytes, also when it ends with BOOLs.
            inOutSignals.InputCodeLength = Math.Ceiling(inOutSignals.InputCodeLength);
            inOutSignals.OutputCodeLength = Math.Ceiling(inOutSignals.OutputCodeLength);
            return inOutSignals;
        }

        private void AllignCode(ref string signalCode, ref double signalCodeLength, ref UInt32 fillByteCounter, double nextOffset, SclSignal signal, IEnumerable<SclSignal> signalList, int i)
        {
            // Looking for (starting at i-1) the previous input or output signal, depending on which type the current signal has (yes ugly but working code here)
            if (signal.SignalLength < 1 && signal.SignalLength > 0 && signalCodeLength != (int)signalCodeLength)
            {
                // we have reached a bool value
                SclSignal previousSignal = null;
                // This searches back for the nearest earlier signal of the same type. If there is
                // none, previousSignal stays null and the access on the next statement throws.
                for (int e = i - 1; e > -1; e--)
                {
                    var s = signalList.ElementAt(e);
                    if (s.SignalType?.ToLower() == signal.SignalType.ToLower())
                    {
                        previousSignal = s;
                        break;
                    }
                }

                // after exiting the for-loop, and previousSignal is not null ...
                if ((int)previousSignal.SignalAccessPath != (int)signal.SignalAccessPath)
                {
                    // The partly used byte counts whole, so 3.2 becomes 4.
                    signalCodeLength = Math.Ceiling(signalCodeLength); // we need a new byte for the upcoming BOOL-variable
                }
            }
            else if (signal.SignalLength >= 1)
            {
                // Any other signal starts at the next whole byte after BOOLs.
                signalCodeLength = Math.Ceiling(signalCodeLength);
            }

            // The gap is the XML offset minus the expected offset, truncated. For example, a
            // signal at 10 after an expected 6 gets 4 dummy bytes; an overlap or a negative gap
            // gets none.
            int fillByteAmount = (int)nextOffset != -1 ? (int)(signal.SignalAccessPath - nextOffset) : 0; // file bytes needed to fill the gap between the signals

            if (fillByteAmount > 0)
            {
                signalCode += SclCodeHelper.GenerateFillBytes(fillByteAmount, "Because of gaps between Signals", ref fillByteCounter);

                signalCodeLength += fillByteAmount;
            }

            // Only multi-byte types are aligned. The odd remainder is added, so 5 becomes 6.
            if (signal.SignalLength > 1) // BOOL is 0.1
                signalCodeLength += signalCodeLength % 2; //allign code if code length is odd, because of offset or BOOL before, STRING+WSTRING are 4+2Bytes(ARRAY[0..1])
        }

        /// <summary>
        /// Pads the input and output lengths up to a multiple of 4 only on the side where the
        /// status list has signals. For example, 13 gets 3 fill bytes and becomes 16.
        /// </summary>
        private void MakeAlignmentForStatus(ref SclCodeHelper.InputOutputSignals inputOutputSignals, ref UInt32 fillByteCounter)
        {
            if (Status == null ||
                Status.SignalList == null ||
                Status.SignalList.Count == 0)
                return;

            var hasInputs = false;
            var hasOutputs = false;

            foreach (var s in Status.SignalList)
            {
                switch (s.SignalType.ToLower())
                {
                    case "input":
                        hasInputs = true;
                        break;
                    case "output":
                        hasOutputs = true;
                        break;
                    default:
                        break;
                }
                // The scan stops as soon as both kinds have been seen.
                if (hasInputs)
                    if (hasOutputs)
                        break;
            }

            if (hasInputs)
            {
                var offset = (int)(inputOutputSignals.InputCodeLength % 4); // for a nice even Signal-Length DWORD-align the Signal-Length

                if (offset != 0)
                {
                    inputOutputSignals.InputSignalCode += SclCodeHelper.GenerateFillBytes(4 - offset, "Filling bytes for DWORD alignment", ref fillByteCounter);
                    inputOutputSignals.InputCodeLength += 4 - offset;
                }
            }

            if (hasOutputs)
            {
                var offset = (int)(inputOutputSignals.OutputCodeLength % 4); // for a nice even Signal-Length DWORD-align the Signal-Length

                if (offset != 0)
                {
                    inputOutputSignals.OutputSignalCode += SclCodeHelper.GenerateFillBytes(4 - offset, "Filling bytes for DWORD alignment", ref fillByteCounter);

                    inputOutputSignals.OutputCodeLength += 4 - offset;
                }
            }
        }

        public void SortSignals()
        {
            // OrderBy keeps the relative order of signals that share an access path.
            DataBlockSignals = DataBlockSignals.OrderBy(signal => signal.SignalAccessPath).ToList();
        }

    }
}
