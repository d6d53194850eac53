/*
 * Holds the helpers shared by both connector test classes. Reader controls the field file that the
 * connectors read and builds each connector with fixed settings. Events subscribes to a
 * connector's error event and its three list events, then queues the error text and a copy of each
 * list. WaitFor polls one of those queues. Test parallelization is turned off for the assembly
 * because every test shares one field file in the working directory.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using DeviceConnections;
using MarktraceNewDeviceConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MarktraceTests
{
    /// <summary>
    /// The reader's field that the stand-ins read, and the connectors built as the access-control program builds them.
    /// </summary>
    internal static class Reader
    {
        public const string FieldFile = "marktrace-field.txt";
        public const string TagA = "E2000000000000000000010A";
        public const string TagB = "E20000000000000000000B00";
        public const string TagC = "E200000000000000000003AA";

        /// <summary>
        /// Puts the given lines into the field at once.
        /// </summary>
        public static void Field(params string[] lines)
        {
            // Writing to a side file and then moving it over the field with overwrite replaces the
            // file in one step, so a read in progress does not see a partly written list.
            File.WriteAllLines(FieldFile + ".new", lines);
            File.Move(FieldFile + ".new", FieldFile, true);
        }

        public static void NoReader()
        {
            // File.Delete does nothing if the file is already absent, so this can be called
            // repeatedly.
            File.Delete(FieldFile);
        }

        public static MarktraceDeviceConnector Old(bool realTimeMovs = true)
        {
            return new MarktraceDeviceConnector("1", "Gate", "Entrance", 3, 9600, 6000, "127.0.0.1", true, false, true, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, realTimeMovs);
        }

        public static MarktraceNEWDeviceConnector New(bool realTimeMovs = true)
        {
            return new MarktraceNEWDeviceConnector("2", "Gate", "Entrance", 3, 0, 6000, "127.0.0.1", true, false, true, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, realTimeMovs);
        }
    }

    /// <summary>
    /// What a connector raises, as the access-control program receives it.
    /// </summary>
    internal class Events
    {
        public readonly ConcurrentQueue<string> Errors = new ConcurrentQueue<string>();
        public readonly ConcurrentQueue<Hashtable> Cumulative = new ConcurrentQueue<Hashtable>();
        public readonly ConcurrentQueue<Hashtable> NewMembers = new ConcurrentQueue<Hashtable>();
        public readonly ConcurrentQueue<Hashtable> RealTime = new ConcurrentQueue<Hashtable>();

        public Events(DeviceConnection device)
        {
            device.OnErrorConnectingDevice += (sender, e) => Errors.Enqueue(e.Error);
            // Each list is cloned so the queued copy keeps its contents from the moment of the
            // event, even if the connector later changes the same Hashtable.
            device.OnActiveCumulativeListNewRecieved += (sender, e) => Cumulative.Enqueue((Hashtable)e.TagList.Clone());
            device.OnActiveTagCumulativeListReceived += (sender, e) => NewMembers.Enqueue((Hashtable)e.TagList.Clone());
            device.OnActiveTagRealTimeListReceived += (sender, e) => RealTime.Enqueue((Hashtable)e.TagList.Clone());
        }

        /// <summary>
        /// Waits up to 5 s for a list holding the given keys and no other.
        /// </summary>
        public static Hashtable WaitFor(ConcurrentQueue<Hashtable> lists, params string[] keys)
        {
            // 50 passes with a 100 ms sleep between them give roughly 5 seconds.
            for (int i = 0; i < 50; i++)
            {
                // Every list queued so far is checked, not only the newest one. Enumerating a
                // ConcurrentQueue uses a snapshot, so handlers can keep enqueuing during the scan.
                foreach (Hashtable list in lists)
                {
                    // Only the key set is compared and values are ignored. For example, keys TagA
                    // and TagB match a list of count 2 holding both.
                    if (list.Count == keys.Length && Array.TrueForAll(keys, list.ContainsKey))
                        return list;
                }
                Thread.Sleep(100);
            }
            // With no keys given, the message ends right after "no list of ".
            throw new TimeoutException("no list of " + string.Join(", ", keys));
        }
    }
}
