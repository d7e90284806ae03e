using System;
using System.Linq;
using Xunit;
using Zaldato.XML.ProssesData;

namespace Zaldato.Tests
{
    public class ProcessDataTests
    {
        const string Xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ProcessData xmlns=""x-schema:ProcessDataSchema.xml"">
  <Controller systemTag=""C1"" displayName=""Master[DPM]&lt;1&gt;(#1)"" byteOrder=""little"" deviceAccessPath=""slot1"" configMD5=""00ff"">
    <Channel systemTag=""C1.Ch0"" displayName=""Ch0"">
      <Device systemTag=""D1"" displayName=""Drive"" stationAddress=""3"">
        <Module systemTag=""M1"" displayName=""DIO"" moduleAddress="""">
          <Signal systemTag=""S1"" displayName=""Start"" signalType=""input"" signalAccessPath=""0.0"" dataType=""bit"" arrayElements="""" blockNumber="""" />
          <Signal systemTag=""S2"" displayName=""Speed"" signalType=""output"" signalAccessPath=""0"" dataType=""unsigned16"" displayMode=""hex"" />
          <SignalAcyclic systemTag=""SA1"" displayName=""Ramp"" signalTypeAcyclic=""output"" signalAccessPath=""10"" signalAccessPathWrite=""10"" dataType=""word"" />
          <Property id=""1"" type=""19"" value=""AAAAAA=="" />
        </Module>
      </Device>
    </Channel>
    <Status systemTag=""C1.St"" />
  </Controller>
  <Adapter systemTag=""A1"" displayName=""Coupler"" byteOrder=""little"" />
</ProcessData>";

        static Module FirstModule(ProcessData data) => data.Controller[0].Channel[0].Device[0].Module[0];

        [Fact]
        public void LoadedProcessDataIsSavedAndLoadedAgainUnchanged()
        {
            var data = ProcessData.CreateProcessData(Xml);

            var module = FirstModule(data);
            Assert.Equal("0", module.moduleAddress);
            Assert.Equal(new[] { SignalDataType.bit, SignalDataType.unsigned16 }, module.Signal.Select(s => s.dataType));
            Assert.Equal(SignalDisplayMode.hex, module.Signal[1].displayMode);
            Assert.Equal(0u, module.Property[0].Value);

            var saved = data.XML();
            Assert.Equal(saved, ProcessData.CreateProcessData(saved).XML());
        }

        [Fact]
        public void UpdateMergesNewProcessDataAndRaisesItsEvents()
        {
            var data = ProcessData.CreateProcessData(Xml);
            var module = FirstModule(data);
            Signal[] removed = null, added = null;
            var changed = false;
            module.SignalRemoved += (s, e) => removed = e.Adapters;
            module.SignalAdded += (s, e) => added = e.Adapters;
            data.PDIXMLChanged += (s, e) => changed = true;

            var newer = Xml.Replace(@"<Signal systemTag=""S1"" displayName=""Start"" signalType=""input"" signalAccessPath=""0.0"" dataType=""bit"" arrayElements="""" blockNumber="""" />",
                                    @"<Signal systemTag=""S3"" displayName=""Stop"" signalType=""input"" signalAccessPath=""0.1"" dataType=""bit"" />")
                           .Replace(@"displayName=""Speed""", @"displayName=""Velocity"" arrayElements=""4"" blockNumber=""2""")
                           .Replace(@"signalAccessPathWrite=""10""", @"signalAccessPathWrite=""12"" displayMode=""bin""");
            data.Update(ProcessData.CreateProcessData(newer));

            Assert.Equal("S1", Assert.Single(removed).systemTag);
            Assert.Equal("S3", Assert.Single(added).systemTag);
            Assert.True(changed);
            Assert.Same(module, FirstModule(data));
            Assert.Equal(new[] { "S2:Velocity", "S3:Stop" }, module.Signal.Select(s => s.systemTag + ":" + s.displayName));
            Assert.Equal("12", module.SignalAcyclic[0].signalAccessPathWrite);
            // Values that the newer data sets are saved with it.
            var saved = data.XML();
            Assert.Contains(@"displayName=""Velocity"" signalType=""output"" signalAccessPath=""0"" dataType=""unsigned16"" arrayElements=""4"" displayMode=""hex"" blockNumber=""2""", saved);
            Assert.Contains(@"signalAccessPathWrite=""12"" dataType=""word"" displayMode=""bin""", saved);
        }

        [Fact]
        public void CommunicationDevicesListControllersThenAdapters()
        {
            var data = ProcessData.CreateProcessData(Xml);

            var devices = data.CommunicationDevices;

            Assert.Equal(new[] { "C1", "A1" }, devices.Select(d => d.SystemTag));
            Assert.Equal(new[] { "Master", "" }, devices.Select(d => d.SymbolicName));
            Assert.Equal("00ff", devices[0].ConfigMD5);
            Assert.Equal("slot1", devices[0].DeviceAccessPath);

            var raised = 0;
            foreach (var device in devices)
            {
                device.DeviceAccessPathChanged += (s, e) => raised++;
                device.DeviceAccessPath = "slot2";
            }
            Assert.Equal(2, raised);
            Assert.Equal("slot2", data.Adapter[0].deviceAccessPath);
        }

        [Fact]
        public void PropertyValueReadsTheBase64ValueByType()
        {
            var property = new Property { type = 8, value = Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes("Motor 1")) };
            Assert.Equal("Motor 1", property.Value);

            property.Value = (uint)5;

            Assert.Equal(19, property.type);
            Assert.Equal("BQAAAA==", property.value);
            Assert.Equal(5u, property.Value);

            // A type that Value does not read is taken over as it is.
            property.Update(new Property { id = 2, type = 7, value = "AAAAAAAA8D8=" });
            Assert.Equal((2u, 7, "AAAAAAAA8D8="), (property.id, property.type, property.value));
        }

        [Theory]
        [InlineData((short)-2)]
        [InlineData(-70000)]
        [InlineData(1.5f)]
        [InlineData(-2.25)]
        [InlineData("Ventil")]
        [InlineData(true)]
        [InlineData((byte)200)]
        [InlineData('A')]
        [InlineData((ushort)65535)]
        [InlineData(long.MinValue)]
        [InlineData(ulong.MaxValue)]
        public void PropertyValueReadsBackWhatWasWritten(object written)
        {
            var property = new Property { Value = written };

            Assert.Equal(written, property.Value);
        }
    }
}
