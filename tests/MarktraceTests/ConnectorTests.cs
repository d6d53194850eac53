/*
 * Tests, shared by both connectors, that drive a connector against the stub reader, whose field is
 * a text file. Each derived class passes in the messages, firmware text and power text that its
 * own connector gives, and builds that connector in Create. xUnit makes a new instance for each
 * test, so the constructor resets the field before every test. The tests check return values and
 * the error and tag events that Events records.
 */
using System;
using System.IO;
using System.Threading;
using DeviceConnections;
using Xunit;

namespace MarktraceTests
{
    /// <summary>
    /// The jobs that both connectors do alike, each with the values of its connector.
    /// </summary>
    public abstract class ConnectorTests
    {
        /// <summary>
        /// Expected texts, which differ by connector: the error messages, the firmware version and
        /// the RF power as the connector formats them.
        /// </summary>
        private readonly string _connectError;
        private readonly string _firmware;
        private readonly string _power;
        private readonly string _keyError;
        private readonly string _unsupportedError;

        protected ConnectorTests(string connectError, string firmware, string power, string keyError, string unsupportedError)
        {
            _connectError = connectError;
            _firmware = firmware;
            _power = power;
            _keyError = keyError;
            _unsupportedError = unsupportedError;
            // Two tags on antennas 1 and 2. The stub connects only while its field file exists, so
            // this also lets the connect calls succeed.
            Reader.Field("1 " + Reader.TagA, "2 " + Reader.TagB);
        }

        /// <summary>
        /// Builds the connector with its 23 settings, as the access-control program does.
        /// </summary>
        protected abstract DeviceConnection Create(bool realTimeMovs = true);

        [Fact]
        public void ConnectsOverEthernetAndSerialAndDisconnects()
        {
            DeviceConnection device = Create();

            Assert.True(device.ConnectEthernet());
            Assert.True(device.Disconnect());
            Assert.True(device.ConnectCOM());
            Assert.True(device.Disconnect());
        }

        [Fact]
        public void ConnectWithNoReaderFailsWithTheErrorEvent()
        {
            // Both connect calls must fail, and each raises one error event, so the error list
            // holds the connect message twice.
            Reader.NoReader();
            DeviceConnection device = Create();
            Events events = new Events(device);

            Assert.False(device.ConnectEthernet());
            Assert.False(device.ConnectCOM());
            Assert.Equal(new[] { _connectError, _connectError }, events.Errors);
        }

        [Fact]
        public void ReadsAndSetsTheReaderSettings()
        {
            // dynamic lets the test call GetRF and SetRF, which DeviceConnection lacks, on the
            // concrete connector at run time.
            dynamic device = Create();
            device.ConnectEthernet();

            Assert.Equal(_firmware, device.FirmwareVersion());
            Assert.Equal(_power, device.GetRF());
            Assert.True(device.SetRF(5u));
            Assert.Equal("5", device.GetRF());
            device.Disconnect();
        }

        [Fact]
        public void RealTimeReadsOffReadNothing()
        {
            DeviceConnection device = Create(false);
            Events events = new Events(device);
            device.ConnectEthernet();

            // The 1500 ms wait is longer than one 1000 ms TimerBufferInterval. With RealTimeMovs
            // false, no tag event may arrive even so.
            Assert.True(device.StartRealTimeReads());
            Thread.Sleep(1500);
            Assert.True(device.StopRealTimeReads());

            Assert.Empty(events.NewMembers);
            Assert.Empty(events.RealTime);
            device.Disconnect();
        }

        [Fact]
        public void StoppingReadsDuringAnInventoryStopsThem()
        {
            DeviceConnection device = Create();
            Events events = new Events(device);
            // The first new-tags event stops the reads from inside its own handler. The 2500 ms
            // wait then spans two more periods, in which TagC must not be reported.
            device.OnActiveTagCumulativeListReceived += (sender, e) => device.StopRealTimeReads();
            device.ConnectEthernet();

            device.StartRealTimeReads();
            Events.WaitFor(events.NewMembers, Reader.TagA, Reader.TagB);
            Reader.Field("3 " + Reader.TagC);
            Thread.Sleep(2500);

            Assert.Single(events.NewMembers);
            device.Disconnect();
        }

        [Fact]
        public void WritesAWordAndReadsItBack()
        {
            dynamic device = Create();
            device.ConnectEthernet();

            // Word 2 is bytes 4 and 5 of the 12-byte ID, which are hex digits 8 to 11. So the line
            // must keep words 0 and 1 and show BEEF after them.
            Assert.True(device.WriteTag(Reader.TagA, (byte)2, "BEEF"));

            Assert.Equal("BEEF", device.ReadTagPartialNumber((byte)2));
            Assert.StartsWith("1 E2000000BEEF", File.ReadAllLines(Reader.FieldFile)[0]);
            device.Disconnect();
        }

        [Fact]
        public void TagMemoryMistakesFailWithTheErrorEvent()
        {
            dynamic device = Create();
            Events events = new Events(device);
            device.ConnectEthernet();

            // Three failures, one error event each: "XYZ" is not hex, and word 6 lies past the six
            // words (0 to 5) of the stub's EPC bank, for both the write and the read.
            Assert.False(device.WriteTag(Reader.TagA, (byte)2, "XYZ"));
            Assert.False(device.WriteTag(Reader.TagA, (byte)6, "BEEF"));
            Assert.Equal("", device.ReadTagPartialNumber((byte)6));
            Assert.Equal(3, events.Errors.Count);
            device.Disconnect();
        }

        [Fact]
        public void RemovesAndErasesTheCumulativeList()
        {
            dynamic device = Create();
            Events events = new Events(device);
            device.ConnectEthernet();
            device.StartRealTimeReads();
            Events.WaitFor(events.Cumulative, Reader.TagA, Reader.TagB);
            device.StopRealTimeReads();

            // The second removal of TagA fails because it is already gone. After the erase, TagB
            // is gone too, giving two key errors.
            Assert.True(device.RemoveIDFromHashTable(Reader.TagA));
            Assert.False(device.RemoveIDFromHashTable(Reader.TagA));
            Assert.True(device.EraseCumulativeTagList());
            Assert.False(device.RemoveIDFromHashTable(Reader.TagB));
            Assert.Equal(new[] { _keyError, _keyError }, events.Errors);
            device.Disconnect();
        }

        [Fact]
        public void WhatTheReaderCantDoFailsWithTheErrorEvent()
        {
            DeviceConnection device = Create();
            Events events = new Events(device);

            // The device is never connected, and ClearLog fails with only the
            // unsupported-operation message.
            Assert.False(device.ClearLog(false, DateTime.Now, DateTime.Now));
            Assert.Equal(new[] { _unsupportedError }, events.Errors);
        }
    }
}
