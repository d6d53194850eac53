/*
 * Declares the entry points of a native reader library for platform invoke, along with constants
 * and structs whose layouts match the native buffers. The handle written by ConnectReader is the
 * value later passed as handle or hCom, and most calls also take a ReaderAddr. Tag data comes back
 * through caller-owned unmanaged pointers, which can be read into the structs declared below.
 */
using System;
using System.Runtime.InteropServices;

namespace MarktraceNewDeviceConnector
{
    internal class RFID_MarkTraceSDK_NEW
    {
        /// <summary>
        /// The leading ".\" makes the library path relative to the process's current directory, not
        /// the executable's folder. The DLL is loaded at the first call to any of these methods, so
        /// a missing file surfaces then as DllNotFoundException.
        /// </summary>
        public const string PATH = @".\Mr915ApiV20.dll";

        /// <summary>
        /// hPort is passed by reference so the native side can write the new handle into it. Both
        /// strings go over as null-terminated single-byte ANSI text.
        /// </summary>
        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "ConnectReader")]
        public static extern int ConnectReader(ref IntPtr hPort, int nTransMode, int nNetPort, [MarshalAs(UnmanagedType.LPStr)] string strReaderIP, [MarshalAs(UnmanagedType.LPStr)] string strSerialNum);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Disconnect")]
        public static extern void Disconnect(IntPtr handle);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "ResetReader")]
        public static extern int ResetReader(IntPtr hCom, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "SetBaudRate")]
        public static extern int SetBaudRate(IntPtr hCom, UInt16 BaudRate, uint ReaderAddr);

        /// <summary>
        /// This call returns void, so no status code comes back, and the caller sees its result
        /// only through major and minor.
        /// </summary>
        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "GetFirmwareVersion")]
        public static extern void GetFirmwareVersion(IntPtr handle, ref uint major, ref uint minor, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "GetRf")]
        public static extern int GetRf(IntPtr handle, ref uint power, ref uint freq_type, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "GetAnt")]
        public static extern int GetAnt(IntPtr handle, ref byte ant, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "SetRf")]
        public static extern int SetRf(IntPtr handle, uint power, uint freq_type, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "SetAnt")]
        public static extern int SetAnt(IntPtr handle, byte ant, uint ReaderAddr);

        /// <summary>
        /// value is a raw pointer, so the marshaller copies nothing. The caller must allocate the
        /// unmanaged buffer, keep it alive for the call and free it afterwards. Count is passed by
        /// reference, so it is both sent and read back.
        /// </summary>
        [DllImport(PATH, CharSet = CharSet.Auto, EntryPoint = "Gen2MultiTagIdentify")]
        public static extern int Gen2MultiTagIdentify(IntPtr hCom, uint ReaderAddr, ref uint Count, IntPtr value);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Gen2WriteEPC")]
        public static extern int Gen2WriteEPC(IntPtr hCom, byte ReadStartAdress, uint value, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Gen2Write")]
        public static extern int Gen2Write(IntPtr hCom, byte Membank, byte ReadStartAdress, uint value, uint ReaderAddr);

        /// <summary>
        /// Under CharSet.Ansi, a C# char parameter is marshalled as a single byte, not as two
        /// UTF-16 bytes. The same applies to the char parameters of Gen2InitEPC and Gen2BlockWrite.
        /// </summary>
        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Gen2LockTag")]
        public static extern int Gen2LockTag(IntPtr hCom, char MemBank, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Gen2KillTag")]
        public static extern int Gen2KillTag(IntPtr hCom, uint PassWord, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Gen2InitEPC")]
        public static extern int Gen2InitEPC(IntPtr hCom, char WordCount, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Gen2Read")]
        public static extern int Gen2Read(IntPtr hCom, byte Membank, byte ReadStartAdress, byte ReadLength, IntPtr value, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "Gen2BlockWrite")]
        public static extern int Gen2BlockWrite(IntPtr hCom, char Membank, char WordPtr, char WordCnt, ref char value, uint ReaderAddr);

        /// <summary>
        /// Unlike the other entry points, this one takes no handle and no reader address.
        /// </summary>
        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "SetOutPort")]
        public static extern int SetOutPort(byte port, byte signal);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "GetTagData")]
        public static extern int GetTagData(IntPtr hCom, int Count, IntPtr value, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "ClearIDBuffer")]
        public static extern int ClearIDBuffer(IntPtr hCom, uint ReaderAddr);

        [DllImport(PATH, CharSet = CharSet.Ansi, EntryPoint = "QueryIDCount")]
        public static extern int QueryIDCount(IntPtr hCom, ref int Count, uint ReaderAddr);

        /* Constants */
        public const int NUMBER_BYTES_PARTIAL_ID = 2;
        public const int STATUS_OK = 2001;
        public const int TAG_BUFFER_SIZE = 100;

        /* Struct */
        public struct ReadPartialTagIds
        {
            /// <summary>
            /// ByValArray puts these bytes inline in the native layout instead of a pointer. When
            /// the struct is read back with Marshal.PtrToStructure, Id arrives as a two-element
            /// array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = NUMBER_BYTES_PARTIAL_ID)]
            public byte[] Id;
        }

        /// <summary>
        /// Struct to identify a tag.
        /// </summary>
        public struct ReadTagIds
        {
            /// <summary>
            /// Sixteen bytes are held inline, so Marshal.SizeOf of this struct is 16.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Id;
        }

        /// <summary>
        /// Struct with some flags of a tag.
        /// </summary>
        public struct TagIds
        {
            /// <summary>
            /// With the default sequential layout and only byte-aligned fields, the native size is
            /// 1 + 1 + 8 + 12 = 22 bytes, with no padding.
            /// </summary>
            public byte byyAntenna;
            public byte byyLabelType;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] byyLabelEPC;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] byyLabelID;

        }

        // Memory Banks
        public const byte TAG_MEMBAK_RESERVE = 0;
        /// <summary>
        /// These bank numbers match the byte Membank parameters of Gen2Read and Gen2Write.
        /// </summary>
        public const byte TAG_MEMBAK_EPC = 1;
        public const byte TAG_MEMBAK_TID = 2;
        public const byte TAG_MEMBAK_USER = 3;

        // Frequency
        public const uint EUROPEAN_FREQUENCY = 30;
    }
}
