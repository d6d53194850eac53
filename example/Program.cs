// The access-control program's part: builds a connector, prints its events and calls its jobs on the
// commands read from standard input, one a line.
using System;
using System.Collections;
using DeviceConnections;
using MarktraceNewDeviceConnector;

namespace Example
{
    internal static class Program
    {
        /// <summary>
        /// Runs the connector of KIND (old or new) at IP, PORT and serial port COM.
        /// </summary>
        private static void Main(string[] args)
        {
            // Arguments are read by position as kind, IP, TCP port and serial port; fewer than
            // four, or a port that is not a number, throws before any connector is built.
            int port = int.Parse(args[2]);
            int com = int.Parse(args[3]);
            DeviceConnection device;
            // Any kind other than exactly "old" builds the new connector.
            if (args[0] == "old")
                device = new MarktraceDeviceConnector("1", "Marktrace", "", com, 0, port, args[1], true, false, true, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, true);
            else
                device = new MarktraceNEWDeviceConnector("1", "Marktrace", "", com, 0, port, args[1], true, false, true, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, true);
            // The reader jobs that each connector holds beside the base ones.
            dynamic reader = device;

            // Handlers are attached before the command loop, so events raised while any later
            // command runs are printed too.
            device.OnErrorConnectingDevice += (sender, e) => Console.WriteLine("error: " + e.Error);
            device.OnActiveCumulativeListNewRecieved += (sender, e) => PrintTags("cumulative list", e.TagList);
            device.OnActiveTagCumulativeListReceived += (sender, e) => PrintTags("new tags", e.TagList);
            device.OnActiveTagRealTimeListReceived += (sender, e) => PrintTags("real-time list", e.TagList);

            string line;
            // Input ends at the end of the stream or at a line that is exactly "quit".
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                // Runs of spaces collapse, so "setrf  30" gives two words, and a blank line is
                // skipped.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                object result;
                switch (words[0])
                {
                    case "tcp": result = device.ConnectEthernet(); break;
                    case "com": result = device.ConnectCOM(); break;
                    case "disconnect": result = device.Disconnect(); break;
                    case "restart": result = device.Restart(); break;
                    case "firmware": result = device.FirmwareVersion(); break;
                    // Calls through the dynamic reader bind at run time, so a connector without
                    // the member throws when the command runs; nothing here catches exceptions, so
                    // such a throw, a missing word or a bad number ends the program.
                    case "rf": result = reader.GetRF(); break;
                    case "setrf": result = reader.SetRF(uint.Parse(words[1])); break;
                    // The result shown is the tag count that PrintTags returns.
                    case "once": result = PrintTags("tags", reader.ReadTagOnce()); break;
                    case "start": result = device.StartRealTimeReads(); break;
                    case "stop": result = device.StopRealTimeReads(); break;
                    case "write": result = reader.WriteTag("", byte.Parse(words[1]), words[2]); break;
                    case "partial": result = reader.ReadTagPartialNumber(byte.Parse(words[1])); break;
                    case "remove": result = device.RemoveIDFromHashTable(words[1]); break;
                    case "erase": result = reader.EraseCumulativeTagList(); break;
                    // The words are door then delay, and they are passed in reverse order: "unlock
                    // 1 3000" calls UnlockDoor(3000, 1).
                    case "unlock": result = device.UnlockDoor(int.Parse(words[2]), int.Parse(words[1])); break;
                    case "clearlog": result = device.ClearLog(false, DateTime.Now, DateTime.Now); break;
                    default: result = "unknown command"; break;
                }
                // A bool result prints as True or False.
                Console.WriteLine(words[0] + ": " + result);
            }
        }

        /// <summary>
        /// Prints each tag of a list with its antenna; returns the count.
        /// </summary>
        private static int PrintTags(string title, Hashtable tags)
        {
            // Entries come out in Hashtable order, which is not fixed.
            Console.WriteLine(title + ": " + tags.Count);
            foreach (DictionaryEntry tag in tags)
                Console.WriteLine("  " + tag.Key + " antenna " + tag.Value);
            return tags.Count;
        }
    }
}
