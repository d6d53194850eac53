using System;
using System.Collections;
using System.IO;
using DeviceConnections;
using MarktraceNewDeviceConnector;
using Xunit;

namespace MarktraceTests
{
    public class MarktraceDeviceConnectorTests : ConnectorTests
    {
        public MarktraceDeviceConnectorTests()
            : base("Error connecting to the device.", "2.1", "14", "The tag is not in the cumulative list.", "The device does not support this operation.")
        {
        }

        protected override DeviceConnection Create(bool realTimeMovs = true)
        {
            // The shared base tests call this to get a connector, so they run against the older
            // connector with realTimeMovs passed straight through.
            return Reader.Old(realTimeMovs);
        }

        [Fact]
        public void RestartReconnectsOverEthernetAndResumesTheReads()
        {
            MarktraceDeviceConnector device = Reader.Old();
            Events events = new Events(device);
            device.ConnectEthernet();
            device.StartRealTimeReads();
            // The two starting tags must arrive first, so the restart happens while reads are
            // running.
            Events.WaitFor(events.NewMembers, Reader.TagA, Reader.TagB);

            Assert.True(device.Restart());
            // The field now holds only TagC, so a new-members list containing just TagC shows that
            // reads resumed after the restart.
            Reader.Field("3 " + Reader.TagC);
            Events.WaitFor(events.NewMembers, Reader.TagC);
            // With the field file gone, the second restart fails and raises two errors in this
            // order: the connect error, then the restart error.
            Reader.NoReader();
            Assert.False(device.Restart());
            Assert.Equal(new[] { "Error connecting to the device.", "Error restarting the device." }, events.Errors);
        }

        [Fact]
        public void RealTimeReadsRaiseTheListsOfNewTags()
        {
            MarktraceDeviceConnector device = Reader.Old();
            Events events = new Events(device);
            device.ConnectEthernet();

            Assert.True(device.StartRealTimeReads());
            Hashtable newMembers = Events.WaitFor(events.NewMembers, Reader.TagA, Reader.TagB);
            Events.WaitFor(events.Cumulative, Reader.TagA, Reader.TagB);
            Assert.True(device.StopRealTimeReads());

            // This connector gives tag values as strings.
            Assert.Equal("0", newMembers[Reader.TagA]);
            // The tags never change during the reads, so only one new-members list is expected.
            Assert.Single(events.NewMembers);
            Assert.Empty(events.Errors);
            device.Disconnect();
        }

        [Fact]
        public void ReadTagOnceGivesEachTagInHex()
        {
            MarktraceDeviceConnector device = Reader.Old();
            device.ConnectEthernet();

            Hashtable tags = device.ReadTagOnce();

            Assert.Equal(2, tags.Count);
            Assert.Equal("0", tags[Reader.TagA]);
            Assert.Equal("0", tags[Reader.TagB]);
            device.Disconnect();
        }

        [Fact]
        public void UnlockDoorSwitchesTheOutputOnAndOff()
        {
            MarktraceDeviceConnector device = Reader.Old();
            device.ConnectEthernet();
            // Console output is captured so the test can check what the connector prints when it
            // switches the output.
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);

            try
            {
                Assert.True(device.UnlockDoor(10, 1));
                Assert.False(device.UnlockDoor(10, -1));
            }
            finally
            {
                // Console.Out is restored even if an assertion throws, so later tests write to the
                // real console.
                Console.SetOut(console);
            }

            // Only the first call prints: one line for on and one for off. The call with -1 adds
            // nothing.
            Assert.Equal("output 1: 1" + Environment.NewLine + "output 1: 0" + Environment.NewLine, output.ToString());
            device.Disconnect();
        }
    }
}
