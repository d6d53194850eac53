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
            return Reader.Old(realTimeMovs);
        }

        [Fact]
        public void RestartReconnectsOverEthernet()
        {
            MarktraceDeviceConnector device = Reader.Old();
            device.ConnectEthernet();

            Assert.True(device.Restart());
            Assert.Equal("14", device.GetRF());
            device.Disconnect();
        }

        [Fact]
        public void RealTimeReadsRaiseTheListsOfNewTags()
        {
            MarktraceDeviceConnector device = Reader.Old();
            Events events = new Events(device);
            device.ConnectEthernet();

            Assert.True(device.StartRealTimeReads());
            Hashtable newMembers = Events.WaitFor(events.NewMembers, "110", "2255");
            Events.WaitFor(events.Cumulative, "110", "2255");
            Assert.True(device.StopRealTimeReads());

            Assert.Equal("0", newMembers["110"]);
            Assert.Empty(events.Errors);
            device.Disconnect();
        }

        [Fact]
        public void ReadTagOnceGivesEachTagInDecimal()
        {
            MarktraceDeviceConnector device = Reader.Old();
            device.ConnectEthernet();

            Hashtable tags = device.ReadTagOnce();

            Assert.Equal(2, tags.Count);
            Assert.Equal("0", tags["226000000000110"]);
            Assert.Equal("0", tags["2260000000002255"]);
            device.Disconnect();
        }

        [Fact]
        public void UnlockDoorSwitchesTheOutputOnAndOff()
        {
            MarktraceDeviceConnector device = Reader.Old();
            device.ConnectEthernet();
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
                Console.SetOut(console);
            }

            Assert.Equal("output 1: 1" + Environment.NewLine + "output 1: 0" + Environment.NewLine, output.ToString());
            device.Disconnect();
        }
    }
}
