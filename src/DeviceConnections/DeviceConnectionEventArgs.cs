using System;
using System.Collections;

namespace DeviceConnections
{
    /// <summary>
    /// Data of the error event of a device.
    /// </summary>
    public class DeviceConnErrorEventArgs : EventArgs
    {
        public DeviceConnErrorEventArgs(string idDevice, string name, string ip, DateTime date, string error)
        {
            IdDevice = idDevice;
            Name = name;
            Ip = ip;
            Date = date;
            Error = error;
        }

        public string IdDevice { get; }
        public string Name { get; }
        public string Ip { get; }
        public DateTime Date { get; }
        public string Error { get; }
    }

    /// <summary>
    /// Data of the tag list events of a device: tag → antenna.
    /// </summary>
    public abstract class TagListEventArgs : EventArgs
    {
        protected TagListEventArgs(string idDevice, string name, Hashtable tagList)
        {
            IdDevice = idDevice;
            Name = name;
            TagList = tagList;
        }

        public string IdDevice { get; }
        public string Name { get; }
        public Hashtable TagList { get; }
    }

    /// <summary>
    /// Data of the cumulative tag list event.
    /// </summary>
    public class ActiveCumulativeListNewRecievedEventArgs : TagListEventArgs
    {
        public ActiveCumulativeListNewRecievedEventArgs(string idDevice, string name, Hashtable tagList) : base(idDevice, name, tagList) { }
    }

    /// <summary>
    /// Data of the new tags event.
    /// </summary>
    public class ActiveTagCumulativeListReceivedEventArgs : TagListEventArgs
    {
        public ActiveTagCumulativeListReceivedEventArgs(string idDevice, string name, Hashtable tagList) : base(idDevice, name, tagList) { }
    }

    /// <summary>
    /// Data of the real-time tag list event.
    /// </summary>
    public class ActiveTagRealTimeListReceivedEventArgs : TagListEventArgs
    {
        public ActiveTagRealTimeListReceivedEventArgs(string idDevice, string name, Hashtable tagList) : base(idDevice, name, tagList) { }
    }
}
