using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode;
using Zaldato.XML.ProssesData;
using SclStatus = SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode.SclStatus;

namespace Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter
{
    /// <summary>
    /// Runs the conversion on a BackgroundWorker and sends every message through a static
    /// reporter that each worker thread holds for itself, so runs at the same time keep apart.
    /// </summary>
    public static class SclCodeGenerator
    {
        [ThreadStatic]
        private static Action<string> reportProgress;

        /// <summary>
        /// Generate Scl Code from a given XML FILE.
        /// The Function performs asynchronous.
        /// </summary>
        /// <param name="inputFile">Filename of an XML containing relevant ProcessData</param>
        /// <param name="outputDirectory">The directory to write the code to</param>
        /// <param name="templateFile">Path to an SCL file used as template</param>
        /// <param name="reportProgressAction">Action for unidirectional communication to the UI</param>
        /// <param name="useModuleNaming">bool whether to use different naming (module names)</param>
        /// <param name="onFinished">Action to perform when the methods finishes</param>
        public static void GenerateCodeAsync(string inputFile, string outputDirectory, string templateFile,
                                         Action<string> reportProgressAction, bool useModuleNaming, Action onFinished)
        {
            // This clears only the calling thread's reporter; the worker assigns its own before its
            // first message, so each run reports through its own worker.
            reportProgress = null;
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += BackgroundWorkerOnDoWork;
            // BackgroundWorker raises ProgressChanged on the context that called RunWorkerAsync,
            // so when started from the UI thread the action may touch controls.
            backgroundWorker.ProgressChanged += (sender, args) =>
                                                    {
                                                        reportProgressAction.Invoke(args.UserState as string);
                                                    };
            // ReportProgress throws InvalidOperationException unless this is true.
            backgroundWorker.WorkerReportsProgress = true;

            if (onFinished != null)
            {
                // RunWorkerCompleted fires even if the work threw, and the error in args is not
                // looked at here, so onFinished runs in either case.
                backgroundWorker.RunWorkerCompleted += (sender, args) => { onFinished.Invoke(); };
            }

            // The order of these values must match the indexes unpacked in
            // BackgroundWorkerOnDoWork.
            backgroundWorker.RunWorkerAsync(new object[] { inputFile, outputDirectory, templateFile, useModuleNaming });
        }

        /// <summary>
        /// The Function executed asynchronous.
        /// </summary>
        /// <param name="sender">The calling Backgroundworker</param>
        /// <param name="doWorkEventArgs">The arguments passed to the worker</param>
        private static void BackgroundWorkerOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            var inputParameter = (object[])doWorkEventArgs.Argument;
            var inputFile = inputParameter[0] as string;
            var outputDirectory = inputParameter[1] as string;
            var templateFile = inputParameter[2] as string;
            // Anything other than a boxed bool at index 3 means false.
            var useModuleNaming = inputParameter[3] is bool && (bool)(inputParameter[3]);

            var worker = sender as BackgroundWorker;
            reportProgress = (report) =>
                {
                    if (worker != null && worker.WorkerReportsProgress)
                    {
                        // The percentage is always 0; only the message is used by the receiver.
                        worker.ReportProgress(0, report);
                    }
                };

            reportProgress("Converter started...");
            
            var processData = ParseXml(inputFile);

            // A null result means the parse error has already been reported; the finished message
            // is still sent.
            if (processData != null)
            {
                var dataBlocks = GetSignalsSeparatedByDataBlock(processData);
                if (dataBlocks != null)
                {
                    // The input file name without its extension becomes the prefix of every output
                    // file name.
                    WriteSclCode(dataBlocks, templateFile, outputDirectory, Path.GetFileNameWithoutExtension(inputFile),
                                 useModuleNaming);
                }
            }

            reportProgress("--- Converter finished ---");
        }

        /// <summary>
        /// Parse the XML File into a c# object using generated c# classes
        /// The class depends on the XSD_for_XML_serializer.xsd file
        /// 
        /// Use the xsd.exe program to regenerate the class
        /// Use following command line arguments:
        /// xsd /c /outputdir:"your/output/location" /namespace:ProssesData XSD_for_XML_serializer.xsd
        /// </summary>
        /// <param name="inputFile">The filename of the ProcessData XML File</param>
        /// <returns>The ProcessData Object containing all information in the code</returns>
        private static ProcessData ParseXml(string inputFile)
        {
            reportProgress("Parsing XML File...");

            if (string.IsNullOrWhiteSpace(inputFile) || !File.Exists(inputFile))
            {
                reportProgress(string.Format("The file \"{0}\" doesn't exist", inputFile));
                return null;
            }

            string inputCode;
            try
            {
                inputCode = File.ReadAllText(inputFile);
            }
            catch (Exception ex)
            {
                reportProgress(string.Format("Error: {0}", ex.Message));
                return null;
            }
            
            // Empty values of these attributes are removed as plain text across the whole file, so
            // the deserializer never gets an empty string for them. The match is exact, with
            // double quotes and no spaces. moduleAddress gets "0" instead of being dropped.
            inputCode = inputCode.Replace("arrayElements=\"\"", "");
            inputCode = inputCode.Replace("blockNumber=\"\"", "");
            inputCode = inputCode.Replace("moduleAddress=\"\"", "moduleAddress=\"0\"");

            var deserializer = new XmlSerializer(typeof(ProcessData));
            var xmlSettings = new XmlReaderSettings
                                    {
                                        ValidationType = ValidationType.None
                                    };

            ProcessData processData = null;
            using (var reader = XmlReader.Create(new StringReader(inputCode), xmlSettings))
            {
                try
                {
                    // "as" gives null if the root is another type; on any failure processData
                    // stays null and the caller stops.
                    processData = deserializer.Deserialize(reader) as ProcessData; 
                }
                catch (Exception ex)
                {
                    reportProgress(string.Format("Error: {0} {1}", ex.Message, ex.InnerException.Message));
                }
               
            }

            reportProgress("--- End Parsing XML File ---");

            return processData;
        }

        /// <summary>
        /// Searches in the give Xml Object for all Signals that have a path starting from one of the Protocol objects
        /// and returns them in a structure where the Signals are grouped in DataBlocks determined 
        /// by the first Container that has a signal as Direct Child-Object or is the last Container
        /// </summary>
        /// <param name="processData">The Xml Object that is the source of the code (imported from xml)</param>
        /// <returns>A collection of DataBlock Struct that are containing one Signal Collection each</returns>
        private static IEnumerable<SclDataBlock> GetSignalsSeparatedByDataBlock(ProcessData processData)
        {
            // Controllers come before adapters, and this order sets the running number at the
            // front of each output file name.
            reportProgress("Collecting all Signals foreach Datablock...");
            var dataBlockList = new List<SclDataBlock>();

            foreach (var controller in processData.Controller)
            {
                dataBlockList.AddRange(GetSignalsFromController(controller));
            }

            foreach (var adapter in processData.Adapter)
            {
                dataBlockList.AddRange(GetSignalsFromAdapter(adapter));
            }
            
            reportProgress("--- End collecting Signals foreach Datablock ---");

            return dataBlockList;
        }

        /// <summary>
        /// Gets all signals from a controller and returns them as a collection of DataBlocks
        /// The DataBlocks are divided by Channel
        /// </summary>
        /// <param name="controller">The Controller to get signals from</param>
        /// <returns>A collection of DataBlocks representing the Signals in the given structure</returns>
        private static IEnumerable<SclDataBlock> GetSignalsFromController(Controller controller)
        {
            reportProgress(string.Format("Found new Controller: \"{0}\". Collecting all Signals... ", controller.displayName));

            // A blank configMD5 falls back to systemTag. The resulting checksum is shared by every
            // channel block of this controller.
            var controllerMd5CheckSum = SclCodeHelper.ConvertMd5ChecksumToByteArray(!string.IsNullOrWhiteSpace(controller.configMD5)
                                                                                ? controller.configMD5
                                                                                : controller.systemTag);
            var dataBlockList = new List<SclDataBlock>();

            // Each channel becomes its own block, named after the controller, e.g. "PLC1" and
            // "Ch0" give "PLC1_Ch0".
            foreach (var dataBlock in controller.Channel.Select(channel => GetSignalsFromChannel(channel, controller.Status)))
            {
                dataBlock.DataBlockName = string.Format("{0}_{1}", controller.displayName, dataBlock.DataBlockName);
                dataBlock.Md5CheckSum = controllerMd5CheckSum;
                dataBlockList.Add(dataBlock);
            }
            
            reportProgress(string.Format("--- End Collecting Signals for Controller \"{0}\" ---", controller.displayName));

            return dataBlockList;
        }

        /// <summary>
        /// Gets all signals from an adapter and returns them as a collection of DataBlocks
        /// The DataBlocks are divided by Channel
        /// </summary>
        /// <param name="adapter">The Adapter to get signals from</param>
        /// <returns>A collection of DataBlocks representing the Signals in the given structure</returns>
        private static IEnumerable<SclDataBlock> GetSignalsFromAdapter(Adapter adapter)
        {
            reportProgress(string.Format("Found new Adapter: \"{0}\". Collecting all Signals... ", adapter.displayName));
            var dataBlockList = new List<SclDataBlock>();

            // The modules placed directly under the adapter form one block named after the adapter
            // alone. It is added even when there are no modules.
            var adapterDatablock = new SclDataBlock
            {
                Md5CheckSum = SclCodeHelper.ConvertMd5ChecksumToByteArray(!string.IsNullOrWhiteSpace(adapter.configMD5)
                                                                              ? adapter.configMD5
                                                                              : adapter.systemTag),
                DataBlockName = adapter.displayName,
                Status = GetStatusForNodeReference(adapter.Status, adapter.systemTag)
            };

            if (reportProgress != null)
            {
                // The lambda reads the static reporter when a message is raised, not when it
                // subscribes.
                adapterDatablock.ProgressChanged += message => reportProgress(message);    
            }

            foreach (var module in adapter.Module)
            {
                adapterDatablock.AddSignalRange(GetSignalFromModule(module, adapter.stationAddress));
            }

            // Signals are sorted before the block is added; the channel blocks that follow are
            // sorted in GetSignalsFromChannel.
            adapterDatablock.SortSignals();

            dataBlockList.Add(adapterDatablock);
            
            foreach (var dataBlock in adapter.Channel.Select(channel => GetSignalsFromChannel(channel, adapter.Status)))
            {
                dataBlock.DataBlockName = adapter.displayName + "_" + dataBlock.DataBlockName;
                // Channel blocks reuse the adapter's checksum instead of converting it again.
                dataBlock.Md5CheckSum = adapterDatablock.Md5CheckSum;
                dataBlockList.Add(dataBlock);
            }

            reportProgress(string.Format("--- End Collecting Signals for Adapter \"{0}\" ---", adapter.displayName));

            return dataBlockList;
        }

        /// <summary>
        /// Gets all signals from a channel and returns a DataBlock
        /// representing all signal within the channel and its devices
        /// </summary>
        /// <param name="channel">The channel to get signals from</param>
        /// <param name="status">The Controller or adapter status to work with</param>
        /// <returns>A DataBlock representing the Signals in the given structure</returns>
        private static SclDataBlock GetSignalsFromChannel(Channel channel, Status status)
        {
            reportProgress(string.Format("Found new Channel: \"{0}\". Collecting all Signals... ", channel.displayName));
         
            // The block's status starts with the parent status signals whose nodeReference equals
            // the channel's systemTag.
            var dataBlock = new SclDataBlock { DataBlockName = channel.displayName, Status = GetStatusForNodeReference(status, channel.systemTag) };

            if (reportProgress != null)
            {
                dataBlock.ProgressChanged += message => reportProgress(message);
            }

            foreach (var device in channel.Device)
            {
                dataBlock.AddSignalRange(GetSignalsFromDevice(device));
                var deviceStatus = GetStatusForNodeReference(status, device.systemTag);
                // Each device's status signals are appended to the channel status, so one block
                // holds the status of the channel and of all its devices.
                AppendStatus(ref dataBlock, deviceStatus);
            }
            
            // Sorting happens once, after every device has been added.
            dataBlock.SortSignals();

            reportProgress(string.Format("--- End Collecting Signals for Channel \"{0}\" ---", channel.displayName));

            return dataBlock;
        }

        /// <summary>
        /// Gets all signals from a device and returns them as a collection
        /// </summary>
        /// <param name="device">The device to get signals from</param>
        /// <returns>A collection of Signals that represent the device</returns>
        private static IEnumerable<SclSignal> GetSignalsFromDevice(Device device)
        {
            reportProgress(string.Format("Found new Device: \"{0}\". Collecting all Signals... ", device.displayName));

            var signalList = new List<SclSignal>();
            foreach (var currentModule in device.Module)
            {
                signalList.AddRange(GetSignalFromModule(currentModule, device.stationAddress));
            }
            
            reportProgress(string.Format("--- End Collecting Signals for Device \"{0}\" ---", device.displayName));

            return signalList;
        }

        /// <summary>
        /// Gets all signals from a module and returns them as a collection
        /// </summary>
        /// <param name="currentModule">The module to get signals from</param>
        /// <param name="stationAddress">The station address the module belongs to</param>
        /// <returns>A collection of Signals that represent the module</returns>
        private static IEnumerable<SclSignal> GetSignalFromModule(Module currentModule, string stationAddress)
        {
            reportProgress(string.Format("Found new Module: \"{0}\". Collecting all Signals... ", currentModule.displayName));

            var signalList = new List<SclSignal>();

            // Submodules inherit the parent's station address. Their signals come before the
            // parent's own signals until the block is sorted.
            foreach (var subModule in currentModule.SubModule)
            {
                signalList.AddRange(GetSignalFromModule(subModule, stationAddress));
            }
            
            // With station "3" and module "DI8" the name is "3_DI8"; a blank station address
            // leaves just "DI8".
            var moduleName = !string.IsNullOrWhiteSpace(stationAddress) ? string.Format("{0}_{1}", stationAddress, currentModule.displayName) : currentModule.displayName;

            signalList.AddRange(currentModule.Signal.Select(signal => ConvertXmlSignalToSclSignal(signal, moduleName)));

            reportProgress(string.Format("--- End Collecting Signals for Module \"{0}\" ---", currentModule.displayName));

            return signalList;
        }

        /// <summary>
        /// Write the scl code for the output and input signalCollection to a file
        /// </summary>
        /// <param name="dataBlocks">A collection of all DataBlocks that will be written into seperate files</param>
        /// <param name="templatePath">The path to the scl template file</param>
        /// <param name="outputDirectory">The output directory to write the scl code files into</param>
        /// <param name="fileNamePrefix">The prefix for the file name</param>
        /// <param name="useModuleNames">if true:it will use the name of the modules instead of the DataBlockName</param>
        private static void WriteSclCode(IEnumerable<SclDataBlock> dataBlocks, string templatePath, string outputDirectory,
                                          string fileNamePrefix, bool useModuleNames)
        {
            reportProgress("Writing all Datablocks...");
            string templateFileContent;
            try
            {
                templateFileContent = File.ReadAllText(templatePath);
            }
            catch (Exception ex)
            {
                reportProgress(string.Format("Error while opening template File: {0}", ex.Message));
                return;
            }

            uint fileCount = 0;
            // Non-greedy, so each bracketed part is removed on its own: "Ch[1]_A[x]" becomes
            // "Ch_A".
            var regex = new Regex(@"\[.*?\]");

            foreach (var dataBlock in dataBlocks)
            {
                var code = dataBlock.ToSclCode(useModuleNames);
                
                // since Filters are not allowed in Datablock names, they get replaced by an empty string here
                var dataBlockName = regex.Replace(dataBlock.DataBlockName, "");
                // Only the file name is escaped; the SCL block names below use dataBlockName.
                var fileName = EscapeFileName(dataBlockName);

                // The counter goes up once per block and is shared by its two files, e.g.
                // "1_prefix-OUTPUT-name.scl" and "1_prefix-INPUT-name.scl". It also goes up when
                // WriteDataToFile skips both files, so numbers can have gaps.
                var outputFileName =
                    string.Format("{0}\\{1}_{2}-OUTPUT-{3}.scl", outputDirectory,
                                  ++fileCount, fileNamePrefix, fileName);
                var inputFileName =
                    string.Format("{0}\\{1}_{2}-INPUT-{3}.scl", outputDirectory,
                                  fileCount, fileNamePrefix, fileName);

                WriteDataToFile(outputFileName, templateFileContent, code.OutputSignalCode, code.OutputCodeLength,
                                string.Format("OUTPUT_{0}", dataBlockName), dataBlock.Md5CheckSum);
                WriteDataToFile(inputFileName, templateFileContent, code.InputSignalCode, code.InputCodeLength,
                                string.Format("INPUT_{0}", dataBlockName), dataBlock.Md5CheckSum);
            }

            reportProgress("--- End writing all Datablocks ---");
        }

        /// <summary>
        /// Writes Scl Code to the file given
        /// </summary>
        /// <param name="destinationPath">The output path to write the codefile to</param>
        /// <param name="template">The content of the scl template</param>
        /// <param name="signalCode">The actual code that represents the signals</param>
        /// <param name="signalLength">The len of the raw data information from the code file</param>
        /// <param name="dataBlockName">The name of the generated datablock</param>
        /// <param name="md5CheckSum">The md5 checksum of the dataset recieved from SYCON</param>
        private static void WriteDataToFile(string destinationPath, string template, string signalCode, double signalLength,
                                            string dataBlockName, IList<string> md5CheckSum)
        {
            // With a blank template or no signal code nothing is written and nothing is reported.
            if (string.IsNullOrWhiteSpace(template) || string.IsNullOrWhiteSpace(signalCode))
            {
                return;
            }

            var fileContent = template.Replace(@"###RAW_DATA_LEN###", string.Format("{0}", signalLength));

            fileContent = fileContent.Replace(@"###DATA_BLOCK_DEFINITION###", signalCode);
            fileContent = fileContent.Replace(@"###DATA_BLOCK_NAME###", SclCodeHelper.EscapeForSclCode(dataBlockName));

            // Placeholder i takes entry i of the checksum; placeholders with no matching entry, or
            // all of them when the list is null, stay in the file.
            if (md5CheckSum != null)
            {
                for (var i = 0; i < md5CheckSum.Count; i++)
                {
                    fileContent = fileContent.Replace(string.Format("####MD5_BYTE_{0}###", i),
                                                      md5CheckSum[i]);
                }
            }

            reportProgress(string.Format("Writing now file: \"{0}\"", destinationPath));

            // An existing file is always overwritten; the user only gets a warning.
            if (File.Exists(destinationPath))
            {
                reportProgress(string.Format("Warning: Overwriting existing file \"{0}\"", destinationPath));
            }

            try
            {
                File.WriteAllText(destinationPath, fileContent);
            }
            catch (Exception ex)
            {
                // A failed write is reported and the remaining files are still written.
                reportProgress(string.Format("Error writing file \"{0}\" : {1}", destinationPath, ex.Message));
            }
        }

        /// <summary>
        /// Helper function to generate a valid filename and remove
        /// characters not allowed in files or directories
        /// </summary>
        /// <param name="fileName">The unescaped filename</param>
        /// <returns>The escaped filename</returns>
        internal static string EscapeFileName(string fileName)
        {
            // Each invalid character is removed, e.g. "A/B:C" becomes "ABC" on Windows. A name
            // made only of such characters becomes empty.
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), String.Empty));
        }

        /// <summary>
        /// appends the status of a device to a datablock
        /// </summary>
        /// <param name="dataBlock">the datablock which holds the status of the controller</param>
        /// <param name="sclStatus">the status of the device</param>
        internal static void AppendStatus(ref SclDataBlock dataBlock, SclStatus sclStatus)
        {
            // When the block has no status yet it takes the given object itself, not a copy of its
            // signals.
            if (dataBlock.Status == null )
            {
                dataBlock.Status = sclStatus;
                return;
            }
            dataBlock.Status.AddSignalRange(sclStatus.SignalList);
        }

        /// <summary>
        /// returns the subset of a status for a node reference
        /// </summary>
        /// <param name="status">Status Object of the controller / adapter</param>
        /// <param name="nodeReference">system-tag of the device, whos status information is needed</param>
        /// <returns>A Sclstatus object with all status-signals of a given device</returns>
        private static SclStatus GetStatusForNodeReference(Status status, string nodeReference)
        {
            // Matching is an exact, case-sensitive string comparison. The result is always a new
            // object, and its list is empty if nothing matches. Status signals carry no module
            // name.
            return new SclStatus
                                {
                                    SignalList = status.Signal.Where(currentSignal => currentSignal.nodeReference == nodeReference).
                                                           Select(currentSignal => ConvertXmlSignalToSclSignal(currentSignal, null)).ToList()
                                };
        }

        /// <summary>
        /// converts a signal from XML into a SclSignal
        /// </summary>
        /// <param name="xmlSignal">signal from Xml</param>
        /// <param name="moduleName">name of module signal belongs to</param>
        /// <returns>Converted Signal</returns>
        private static SclSignal ConvertXmlSignalToSclSignal(Signal xmlSignal, string moduleName)
        {
            var sclSignal = new SclSignal();
                                
            sclSignal.SetSignalAccessPathFromString(xmlSignal.signalAccessPath);
            // ToString on the enum values gives the member names.
            sclSignal.XmlDataType = xmlSignal.dataType.ToString();
            sclSignal.SignalName = xmlSignal.displayName;
            sclSignal.SignalType = xmlSignal.signalType.ToString();
            sclSignal.ModuleName = moduleName;

            if (reportProgress != null)
            {
                sclSignal.ProgressChanged += message => reportProgress(message);    
            }

            return sclSignal;
        }
    }
}
