/*
 * Runs the same shared ConnectorTests checks against the newer connector, using its own messages
 * and values, plus tests specific to it. Restart should work only once connected. Real-time lists
 * should follow each change to the field. One-shot reads and door openings should return numeric
 * values and reject an invalid door. Connectors come from Reader.New and events are gathered by
 * Events.
 */
using System.Collections;
using DeviceConnections;
using MarktraceNewDeviceConnector;
using Xunit;

namespace MarktraceTests
{
    public class MarktraceNEWDeviceConnectorTests : ConnectorTests
    {
        public MarktraceNEWDeviceConnectorTests()
            : base("Error communicating with the device.", "3.2", "27", "The key is not valid.", "The function is not valid for this device.")
        {
        }

        protected override DeviceConnection Create(bool realTimeMovs = true)
        {
            return Reader.New(realTimeMovs);
        }

        [Fact]
        public void RestartResetsTheConnectedReaderOnly()
        {
            MarktraceNEWDeviceConnector device = Reader.New();
            Events events = new Events(device);

            // Restart fails before any connection and raises exactly one error, then succeeds once
            // connected.
            Assert.False(device.Restart());
            device.ConnectEthernet();
            Assert.True(device.Restart());
            Assert.Equal(new[] { "Error restarting the device." }, events.Errors);
            device.Disconnect();
        }

        [Fact]
        public void RealTimeReadsFollowTheTagsInTheField()
        {
            MarktraceNEWDeviceConnector device = Reader.New();
            Events events = new Events(device);
            device.ConnectEthernet();

            Assert.True(device.StartRealTimeReads());
            Hashtable newMembers = Events.WaitFor(events.NewMembers, Reader.TagA, Reader.TagB);
            Events.WaitFor(events.Cumulative, Reader.TagA, Reader.TagB);
            Events.WaitFor(events.RealTime, Reader.TagA, Reader.TagB);
            // Narrowing the field to TagB, then emptying it, should produce a real-time list with
            // only TagB and then an empty one. WaitFor with no keys matches a list of count zero.
            Reader.Field("2 " + Reader.TagB);
            Events.WaitFor(events.RealTime, Reader.TagB);
            Reader.Field();
            Events.WaitFor(events.RealTime);
            Assert.True(device.StopRealTimeReads());

            // Here values are ints. Assert.Equal compares them as boxed objects, so a stored value
            // of another numeric type would not match.
            Assert.Equal(1, newMembers[Reader.TagA]);
            Assert.Equal(2, newMembers[Reader.TagB]);
            Assert.Empty(events.Errors);
            device.Disconnect();
        }

        [Fact]
        public void ReadTagOnceGivesEachTagInHex()
        {
            MarktraceNEWDeviceConnector device = Reader.New();
            device.ConnectEthernet();

            Hashtable tags = device.ReadTagOnce();

            Assert.Equal(2, tags.Count);
            // ReadTagOnce stores bytes, and a boxed byte never equals a boxed int, so the expected
            // values are cast to byte.
            Assert.Equal((byte)1, tags[Reader.TagA]);
            Assert.Equal((byte)2, tags[Reader.TagB]);
            device.Disconnect();
        }

        [Fact]
        public void UnlockDoorOpensAValidDoorOnly()
        {
            MarktraceNEWDeviceConnector device = Reader.New();
            device.ConnectEthernet();

            Assert.True(device.UnlockDoor(10, 1));
            Assert.False(device.UnlockDoor(10, -1));
            device.Disconnect();
        }
    }
}
