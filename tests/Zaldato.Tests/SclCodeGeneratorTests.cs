using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter;
using Zaldato.SYCON.net_XML_to_Siemens_SCL_Converter.SCLCode;

namespace Zaldato.Tests
{
    /// <summary>
    /// Each conversion runs on its own worker thread and reports to the action it was given.
    /// </summary>
    public class SclCodeGeneratorTests : IDisposable
    {
        const string Plant = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ProcessData xmlns=""x-schema:ProcessDataSchema.xml"">
  <Controller systemTag=""C1"" displayName=""PLC1"" byteOrder=""little"" configMD5=""00112233445566778899aabbccddeeff"">
    <Channel systemTag=""C1.Ch0"" displayName=""Ch0[DP]"">
      <Device systemTag=""D1"" displayName=""Drive"" stationAddress=""3"">
        <Module systemTag=""M1"" displayName=""DIO"" moduleAddress="""">
          <Signal systemTag=""S1"" displayName=""Start"" signalType=""input"" signalAccessPath=""0.0"" dataType=""bit"" arrayElements="""" />
          <Signal systemTag=""S2"" displayName=""Stop"" signalType=""input"" signalAccessPath=""0.1"" dataType=""bit"" />
          <Signal systemTag=""S3"" displayName=""Speed"" signalType=""input"" signalAccessPath=""2"" dataType=""unsigned16"" />
          <Signal systemTag=""S4"" displayName=""Position"" signalType=""input"" signalAccessPath=""4"" dataType=""signed24"" />
          <Signal systemTag=""S5"" displayName=""Mode"" signalType=""input"" signalAccessPath=""7"" dataType=""unsigned8"" />
          <Signal systemTag=""S6"" displayName=""Counter"" signalType=""input"" signalAccessPath=""8"" dataType=""dword"" />
          <Signal systemTag=""S7"" displayName=""Setpoint"" signalType=""output"" signalAccessPath=""0"" dataType=""signed16"" />
          <Signal systemTag=""S8"" displayName=""Target"" signalType=""output"" signalAccessPath=""4"" dataType=""signed32"" />
        </Module>
      </Device>
    </Channel>
    <Status systemTag=""C1.St"">
      <Signal systemTag=""St1"" nodeReference=""C1.Ch0"" displayName=""ChCommand"" signalType=""output"" signalAccessPath=""0"" dataType=""unsigned16"" />
    </Status>
  </Controller>
  <Adapter systemTag=""A1"" displayName=""Coupler"" byteOrder=""little"" configMD5=""ffeeddccbbaa99887766554433221100"">
    <Module systemTag=""AM1"" displayName=""AIO"">
      <Signal systemTag=""AS1"" displayName=""Temp"" signalType=""input"" signalAccessPath=""0"" dataType=""word"" />
      <Signal systemTag=""AS2"" displayName=""Ok1"" signalType=""input"" signalAccessPath=""2.0"" dataType=""bit"" />
      <Signal systemTag=""AS3"" displayName=""Ok2"" signalType=""input"" signalAccessPath=""2.1"" dataType=""bit"" />
      <Signal systemTag=""AS4"" displayName=""Ok3"" signalType=""input"" signalAccessPath=""2.2"" dataType=""bit"" />
      <Signal systemTag=""AS5"" displayName=""Ok4"" signalType=""input"" signalAccessPath=""2.3"" dataType=""bit"" />
      <Signal systemTag=""AS6"" displayName=""Valve"" signalType=""output"" signalAccessPath=""0"" dataType=""unsigned8"" />
    </Module>
    <Status systemTag=""A1.St"">
      <Signal systemTag=""ASt1"" nodeReference=""A1"" displayName=""AdState"" signalType=""input"" signalAccessPath=""0"" dataType=""word"" />
    </Status>
  </Adapter>
</ProcessData>";

        readonly string folder = Directory.CreateTempSubdirectory("scl").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>The generator joins folder and file name with a backslash, as on Windows.</summary>
        string OutputDirectory => Path.Combine(folder, "out");

        string Output(string name) => File.ReadAllText(OutputDirectory + "\\" + name);

        string Template => Path.Combine(AppContext.BaseDirectory, "SCLTemplate.scl");

        /// <summary>
        /// Runs the conversion as the window does, with an ordered synchronization context in
        /// place of the window's dispatcher, and returns every report once onFinished has run.
        /// </summary>
        List<string> Convert(string inputFile, string templateFile, bool useModuleNames = false)
        {
            var reports = new List<string>();
            Assert.True(Start(inputFile, templateFile, reports.Add, useModuleNames).Wait(TimeSpan.FromSeconds(30)));
            return reports;
        }

        /// <summary>Starts a conversion and returns the event that onFinished sets.</summary>
        ManualResetEventSlim Start(string inputFile, string templateFile, Action<string> report, bool useModuleNames = false)
        {
            var finished = new ManualResetEventSlim();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new InlineContext());
            try
            {
                SclCodeGenerator.GenerateCodeAsync(inputFile, OutputDirectory, templateFile, report, useModuleNames, finished.Set);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            return finished;
        }

        class InlineContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => d(state);
        }

        string WritePlant()
        {
            var input = Path.Combine(folder, "plant.xml");
            File.WriteAllText(input, Plant);
            return input;
        }

        /// <summary>The signal lines of a written block, between DATA : STRUCT and its END_STRUCT.</summary>
        static string Data(string block)
        {
            var start = block.IndexOf("   DATA : STRUCT\n") + "   DATA : STRUCT\n".Length;
            return block.Substring(start, block.IndexOf("\n   END_STRUCT;") - start);
        }

        [Fact]
        public void ConvertWritesAnInputAndAnOutputBlockForEachChannelAndAdapter()
        {
            var reports = Convert(WritePlant(), Template);

            Assert.Equal("--- Converter finished ---", reports.Last());
            Assert.Equal(new[] { "out\\1_plant-INPUT-PLC1_Ch0.scl", "out\\1_plant-OUTPUT-PLC1_Ch0.scl",
                                 "out\\2_plant-INPUT-Coupler.scl", "out\\2_plant-OUTPUT-Coupler.scl" },
                         Directory.GetFiles(folder, "out*").Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));

            var block = Output("1_plant-INPUT-PLC1_Ch0.scl");
            Assert.Contains("DATA_BLOCK INPUT_PLC1_Ch0\n", block);
            Assert.Contains("RAW_DATA_LEN : INT := 12;", block);
            Assert.Contains(":= 16#00, 16#11, 16#22, 16#33, 16#44, 16#55, 16#66, 16#77, 16#88, 16#99, 16#AA, 16#BB, 16#CC, 16#DD, 16#EE, 16#FF;", block);
            Assert.DoesNotContain("###", block);
            Assert.Equal(
                "      Start : BOOL; // Offset(XML/SCL): 0/0; XML Type: bit\n" +
                "      Stop : BOOL; // Offset(XML/SCL): 0.1/0.1; XML Type: bit\n" +
                "      dummy_0 : BYTE; // Because of gaps between Signals\n" +
                "      Speed : WORD; // Offset(XML/SCL): 2/2; XML Type: unsigned16\n" +
                "      Position : ARRAY[0..2] of Byte; // Offset(XML/SCL): 4/4; XML Type: signed24\n" +
                "      Mode : BYTE; // Offset(XML/SCL): 7/7; XML Type: unsigned8\n" +
                "      Counter : DWORD; // Offset(XML/SCL): 8/8; XML Type: dword\n",
                Data(block));
            Assert.Contains("DATA_BLOCK OUTPUT_Coupler\n", Output("2_plant-OUTPUT-Coupler.scl"));

            Convert(WritePlant(), Template, useModuleNames: true);

            Assert.StartsWith("      3_DIO_Start : BOOL;", Data(Output("1_plant-INPUT-PLC1_Ch0.scl")));
            Assert.Contains("      AIO_Valve : BYTE;", Output("2_plant-OUTPUT-Coupler.scl"));
            // Status signals carry no module name.
            Assert.Contains("      ChCommand : WORD;", Output("1_plant-OUTPUT-PLC1_Ch0.scl"));
        }

        [Fact]
        public void StatusSignalsFollowTheBlockInWholeBytes()
        {
            Convert(WritePlant(), Template);

            // An output status signal is placed after the outputs and counted in their length.
            var outputs = Output("1_plant-OUTPUT-PLC1_Ch0.scl");
            Assert.Contains("RAW_DATA_LEN : INT := 10;", outputs);
            Assert.Equal(
                "      Setpoint : INT; // Offset(XML/SCL): 0/0; XML Type: signed16\n" +
                "      dummy_1 : BYTE; // Because of gaps between Signals\n" +
                "      dummy_2 : BYTE; // Because of gaps between Signals\n" +
                "      Target : DINT; // Offset(XML/SCL): 4/4; XML Type: signed32\n" +
                "      ChCommand : WORD; // Offset(XML/SCL): 0/8; XML Type: unsigned16\n",
                Data(outputs));

            // The byte the BOOLs share counts whole before the DWORD alignment of the status.
            var inputs = Output("2_plant-INPUT-Coupler.scl");
            Assert.Contains("RAW_DATA_LEN : INT := 6;", inputs);
            Assert.Equal(
                "      Temp : WORD; // Offset(XML/SCL): 0/0; XML Type: word\n" +
                "      Ok1 : BOOL; // Offset(XML/SCL): 2/2; XML Type: bit\n" +
                "      Ok2 : BOOL; // Offset(XML/SCL): 2.1/2.1; XML Type: bit\n" +
                "      Ok3 : BOOL; // Offset(XML/SCL): 2.2/2.2; XML Type: bit\n" +
                "      Ok4 : BOOL; // Offset(XML/SCL): 2.3/2.3; XML Type: bit\n" +
                "      dummy_0 : BYTE; // Filling bytes for DWORD alignment\n" +
                "      AdState : WORD; // Offset(XML/SCL): 0/4; XML Type: word\n",
                Data(inputs));
        }

        [Fact]
        public void ConversionsRunningAtOnceEachReportToTheirOwnCaller()
        {
            var inputs = new[] { "first", "second" }.Select(name => Path.Combine(folder, name + ".xml")).ToArray();
            foreach (var input in inputs)
                File.WriteAllText(input, Plant);
            List<string> first = new List<string>(), second = new List<string>();
            var secondStarted = new ManualResetEventSlim();

            // The first run waits at its first report until the second run reports too.
            var firstFinished = Start(inputs[0], Template, report => { first.Add(report); secondStarted.Wait(TimeSpan.FromSeconds(10)); });
            var secondFinished = Start(inputs[1], Template, report => { second.Add(report); secondStarted.Set(); });

            Assert.True(firstFinished.Wait(TimeSpan.FromSeconds(30)) && secondFinished.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal("--- Converter finished ---", first.Last());
            Assert.Equal("--- Converter finished ---", second.Last());
            Assert.Equal(first.Count, second.Count);
        }

        [Fact]
        public void ASignalWithoutTypeIsSkippedAndTheBoolsAroundItKeepTheirBytes()
        {
            var block = new SclDataBlock();
            block.AddSignal(new SclSignal { SignalName = "A", SignalType = "input", XmlDataType = "bit", SignalAccessPath = 0 });
            block.AddSignal(new SclSignal { SignalName = "Lost", XmlDataType = "bit", SignalAccessPath = 0.1 });
            block.AddSignal(new SclSignal { SignalName = "B", SignalType = "input", XmlDataType = "bit", SignalAccessPath = 1 });

            var code = block.ToSclCode(false);

            Assert.Equal(
                "      A : BOOL; // Offset(XML/SCL): 0/0; XML Type: bit\n" +
                "      B : BOOL; // Offset(XML/SCL): 1/1; XML Type: bit\n",
                code.InputSignalCode);
            Assert.Equal(2, code.InputCodeLength);
        }

        [Fact]
        public void ConversionErrorsAreReportedAndWriteNothing()
        {
            Assert.Contains("The file \"\" doesn't exist", Convert("", Template));

            var notXml = Path.Combine(folder, "broken.xml");
            File.WriteAllText(notXml, "<ProcessData");
            Assert.Contains(Convert(notXml, Template), r => r.StartsWith("Error: There is an error in XML document"));

            Assert.Contains(Convert(WritePlant(), Path.Combine(folder, "missing.scl")),
                            r => r.StartsWith("Error while opening template File"));

            Assert.Empty(Directory.GetFiles(folder, "out*"));
        }
    }
}
