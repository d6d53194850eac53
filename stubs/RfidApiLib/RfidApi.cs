// Stand-in for the vendor's .NET library RfidApiLib and the Marktrace reader behind it: there is no
// reader here. The reader's field is the file marktrace-field.txt in the current directory, one tag a
// line: "<antenna> <24 hex digits: the tag's 12-byte ID, its EPC bank>". Calls answer 0 for success.
using System;
using System.IO;

namespace RfidApiLib
{
    /// <summary>
    /// Stand-in for the reader API of the vendor's library.
    /// </summary>
    public class RfidApi
    {
        #region Attributes
        private const string FieldFile = "marktrace-field.txt";
        private const int Failure = 1;
        private const int EpcBank = 1;
        private const int TagBytes = 12;
        private bool _connected;
        private byte _power = 14;
        private byte _powerControl = 2;
        #endregion Attributes

        #region Properties
        /// <summary>
        /// Sets the baud rate of the serial port.
        /// </summary>
        public int BaudRate { get; set; }
        #endregion Properties

        #region Connection
        /// <summary>
        /// Opens the serial port of the reader.
        /// </summary>
        public int OpenCommPort(string portName)
        {
            return Connect();
        }

        /// <summary>
        /// Closes the serial port of the reader.
        /// </summary>
        public int CloseCommPort()
        {
            _connected = false;
            return 0;
        }

        /// <summary>
        /// Connects to the reader over TCP.
        /// </summary>
        public int TcpConnectReader(string ip, int port)
        {
            return Connect();
        }

        /// <summary>
        /// Closes the TCP connection with the reader.
        /// </summary>
        public int TcpCloseConnect()
        {
            _connected = false;
            return 0;
        }

        /// <summary>
        /// The reader answers while its field file exists.
        /// </summary>
        private int Connect()
        {
            _connected = File.Exists(FieldFile);
            return _connected ? 0 : Failure;
        }
        #endregion Connection

        #region Settings
        /// <summary>
        /// Gets the firmware version of the reader.
        /// </summary>
        public int GetFirmwareVersion(ref byte major, ref byte minor)
        {
            if (!_connected)
                return Failure;
            major = 2;
            minor = 1;
            return 0;
        }

        /// <summary>
        /// Gets the RF power and its control mode.
        /// </summary>
        public int GetRf(ref byte power, ref byte powerControl)
        {
            if (!_connected)
                return Failure;
            power = _power;
            powerControl = _powerControl;
            return 0;
        }

        /// <summary>
        /// Sets the RF power and its control mode.
        /// </summary>
        public int SetRf(byte power, byte powerControl)
        {
            if (!_connected)
                return Failure;
            _power = power;
            _powerControl = powerControl;
            return 0;
        }

        /// <summary>
        /// Sets an output port of the reader.
        /// </summary>
        public int SetOutPort(byte port, byte signal)
        {
            if (!_connected)
                return Failure;
            Console.WriteLine("output " + port + ": " + signal);
            return 0;
        }
        #endregion Settings

        #region Tags
        /// <summary>
        /// Clears the ID buffer of the reader; this reader reads its field anew at each inventory.
        /// </summary>
        public int ClearIdBuf()
        {
            return _connected ? 0 : Failure;
        }

        /// <summary>
        /// Reads the tags in the field: their IDs, their count and the antenna of the last one.
        /// </summary>
        public int EpcMultiTagIdentify(ref byte[,] idBuffer, ref byte count, ref byte antenna)
        {
            if (!_connected)
                return Failure;
            string[] field = ReadField();
            count = (byte)Math.Min(field.Length, idBuffer.GetLength(0));
            for (int i = 0; i < count; i++)
            {
                string[] tag = SplitTag(field[i]);
                antenna = byte.Parse(tag[0]);
                byte[] id = Convert.FromHexString(tag[1]);
                for (int j = 0; j < TagBytes; j++)
                    idBuffer[i, j] = id[j];
            }
            return 0;
        }

        /// <summary>
        /// Reads words of the first tag in the field; the array comes back holding the words read.
        /// </summary>
        public int EpcRead(byte memBank, byte wordPtr, byte wordCount, ref byte[] value)
        {
            string[] field = ReadField();
            if (!CanAccess(field, memBank, wordPtr + wordCount))
                return Failure;
            value = new byte[wordCount * 2];
            Array.Copy(Convert.FromHexString(SplitTag(field[0])[1]), wordPtr * 2, value, 0, value.Length);
            return 0;
        }

        /// <summary>
        /// Writes one word of the first tag in the field.
        /// </summary>
        public int EpcWrite(byte memBank, byte wordPtr, ushort value)
        {
            string[] field = ReadField();
            if (!CanAccess(field, memBank, wordPtr + 1))
                return Failure;
            string[] tag = SplitTag(field[0]);
            byte[] id = Convert.FromHexString(tag[1]);
            id[wordPtr * 2] = (byte)(value >> 8);
            id[wordPtr * 2 + 1] = (byte)value;
            field[0] = tag[0] + " " + Convert.ToHexString(id);
            File.WriteAllLines(FieldFile, field);
            return 0;
        }

        /// <summary>
        /// Tells whether the EPC bank of the first tag holds the words up to wordEnd.
        /// </summary>
        private bool CanAccess(string[] field, int memBank, int wordEnd)
        {
            return _connected && memBank == EpcBank && field.Length > 0 && wordEnd * 2 <= TagBytes;
        }

        /// <summary>
        /// Reads the tag lines of the field file.
        /// </summary>
        private static string[] ReadField()
        {
            if (!File.Exists(FieldFile))
                return new string[0];
            return File.ReadAllText(FieldFile).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        /// <summary>
        /// Splits a tag line into its antenna and its ID in hex.
        /// </summary>
        private static string[] SplitTag(string line)
        {
            return line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion Tags
    }
}
