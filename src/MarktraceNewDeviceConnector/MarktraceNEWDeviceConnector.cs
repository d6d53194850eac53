using System;
using System.Data;
using DeviceConnections;
using System.Timers;
using System.Collections;
using System.Runtime.InteropServices;
using System.Globalization;
using AccessUtils;

namespace MarktraceNewDeviceConnector
{
    /// <summary>
    /// Connector for the Marktrace RFID reader over serial or Ethernet. Tags are collected by
    /// polling on a timer. Most base-class operations are not supported and end in the catch block
    /// with InvalidFunction.
    /// </summary>
    public class MarktraceNEWDeviceConnector : DeviceConnection
    {
        // Declaración de variables del controlador Marktrace
        #region Reader control
        private IntPtr _readerMemoryHandler;
        private int _status;
        private uint _readerAddr;
        /// <summary>
        /// Reader direction from binary system.
        /// </summary>
        private uint ReaderAddr
        {
            get
            {
                // _deviceAddress is read as hex, so "1A" gives 26, and null or "" gives 255. Text
                // that is not hex throws FormatException, and more than FFFFFFFF throws
                // OverflowException. Nothing here catches them, so they leave the constructor.
                if (_deviceAddress != null && _deviceAddress != "")
                    _readerAddr = UInt32.Parse(_deviceAddress, System.Globalization.NumberStyles.HexNumber);
                else
                    _readerAddr = 255;

                return _readerAddr;
            }
        }
        #endregion

        #region Realtime Reader control
        /// <summary>
        /// _tagListCumulative holds every tag since start or clear, with the antenna of its first
        /// sighting. _tagListRealTime holds the current poll, and _tagListRealTimeOld the last
        /// reported real-time list. _newMembersList holds tags first seen in the current poll, and
        /// _changeAntennaList tags seen on another antenna than their first.
        /// </summary>
        private Timer _timerReader;
        private Hashtable _tagListCumulative;
        private Hashtable _tagListRealTime;
        private Hashtable _tagListRealTimeOld;
        private Hashtable _newMembersList;
        private Hashtable _changeAntennaList;
        /// <summary>
        /// This is read at the end of every poll to decide whether the timer runs again.
        /// </summary>
        private bool _realTimeReadsEnable;
        /// <summary>
        /// The limit is checked only after a poll that found a new tag, and only when Count is
        /// greater than 300, that is at 301 entries. The whole list is then cleared, so on the next
        /// poll every tag in range is reported as a new member again.
        /// </summary>
        private int MaxNumberOfTagsCumulative = 300;
        #endregion

        #region Constructor
        public MarktraceNEWDeviceConnector(string idDevice, string name, string location, int comPort, int bountRate, int tcp_port, string ip, bool enable, bool timeDevice, bool accessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int secondsToIgnoreMovementsFromIntegrationDevice, bool realTimeMovs)
            : base(idDevice, name, location, comPort, bountRate, ip, tcp_port, enable, timeDevice, accessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addHoursInDaylightSavings, deviceTimeZone, valueAddInSummerTime, timeAndAccessMovementDefinedInDevice, exclusiveTaskDevice, secondsToIgnoreMovementsFromIntegrationDevice, realTimeMovs)
        {
            _deviceType = DeviceConnection.DevicesType.MarkTraceRFID;
            // The address is computed once here. Later calls use the cached field, so a change to
            // _deviceAddress is picked up only when ReaderAddr is read again.
            _readerAddr = ReaderAddr;
            // The cumulative and new-member tables are reached both from the timer callback, which
            // runs on a pool thread, and from public methods such as RemoveIDFromHashTable and
            // EraseCumulativeTagList, hence the synchronized wrappers. The other tables are
            // touched only during polls and by ClearLists.
            _tagListCumulative = Hashtable.Synchronized(new Hashtable());
            _tagListRealTime = new Hashtable();
            _tagListRealTimeOld = new Hashtable();
            _newMembersList = Hashtable.Synchronized(new Hashtable());
            _changeAntennaList = new Hashtable();
            // The timer starts disabled. Only StartRealTimeReads turns it on, and each poll then
            // re-enables it itself.
            _timerReader = new Timer(TimerBufferInterval);
            _timerReader.Enabled = false;
            _timerReader.Elapsed += new ElapsedEventHandler(_timerReader_Elapsed);
        }

        /// <summary>
        /// unregister timer
        /// </summary>
        public void UnRegisterEvents()
        {
            // A new delegate instance still unsubscribes, because delegates compare equal by
            // target and method.
            _timerReader.Elapsed -= new ElapsedEventHandler(_timerReader_Elapsed);
        }
        #endregion

        #region Device management

        /// <summary>
        /// Connect device using COM
        /// </summary>
        /// <returns></returns>
        public override bool ConnectCOM()
        {
            try
            {
                string com = "COM" + _comPort.ToString();
                // The second argument picks the link. It is 1 here with a port name such as
                // "COM3", and 0 with IP and port in ConnectEthernet.
                _status = RFID_MarkTraceSDK_NEW.ConnectReader(ref _readerMemoryHandler, 1, 0, "", com);
                if (_status != RFID_MarkTraceSDK_NEW.STATUS_OK)
                    throw new Exception();

                // Set reader baud rate
                _status = RFID_MarkTraceSDK_NEW.SetBaudRate(_readerMemoryHandler, (UInt16)_bountRate, _readerAddr);

                // The cast above is unchecked. A baud rate above 65535 wraps, so 115200 is sent as
                // 49664.
                if (_status != RFID_MarkTraceSDK_NEW.STATUS_OK)
                {
                    // The handle opened by ConnectReader is released before failing, so a failed
                    // baud-rate call leaves no open port.
                    RFID_MarkTraceSDK_NEW.Disconnect(_readerMemoryHandler);
                    throw new Exception();
                }
                else
                    return true;
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.CommunicationError;
                _lastErrorString = GetStringFromLastError();
                // Lanzar evento de error de conexión de dispositivo.
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }

        /// <summary>
        /// Disconnect from COM reader
        /// </summary>
        /// <returns></returns>
        public override bool Disconnect()
        {
            try
            {
                // The timer and flag are turned off before the handle is released. A poll already
                // running then ends with the timer off rather than polling a closed reader.
                _timerReader.Enabled = false;
                _realTimeReadsEnable = false;
                RFID_MarkTraceSDK_NEW.Disconnect(_readerMemoryHandler);
                _connected = false;
                return true;
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailDisconnectingDevice;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Send reset command to reader
        /// </summary>
        /// <returns></returns>
        public override bool Restart()
        {
            try
            {
                // Real-time polling stays off after a reset until StartRealTimeReads is called
                // again.
                _timerReader.Enabled = false;
                _realTimeReadsEnable = false;
                _status = RFID_MarkTraceSDK_NEW.ResetReader(_readerMemoryHandler, _readerAddr);
                if (_status != RFID_MarkTraceSDK_NEW.STATUS_OK)
                    throw new Exception();
                else
                    return true;
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailRestartDevice;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Get reader firmware version
        /// </summary>
        /// <returns></returns>
        public override string FirmwareVersion()
        {
            try
            {
                UInt32 major = 0;
                UInt32 minor = 0;
                // The SDK status is not checked. If the call leaves both values untouched, the
                // result is "0.0". Otherwise it is "major.minor", so 2 and 5 give "2.5".
                RFID_MarkTraceSDK_NEW.GetFirmwareVersion(_readerMemoryHandler, ref major, ref minor, _readerAddr);
                return major.ToString() + "." + minor.ToString();
            }
            catch 
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InitDeviceError;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Get RF value
        /// </summary>
        /// <returns></returns>
        public string GetRF()
        {
            try
            {
                UInt32 p_power = 0;
                UInt32 freqType = 0;
                // Only the power is returned, and freqType is discarded.
                _status = RFID_MarkTraceSDK_NEW.GetRf(_readerMemoryHandler, ref p_power, ref freqType, _readerAddr);
                if (_status != RFID_MarkTraceSDK_NEW.STATUS_OK)
                    throw new Exception();
                else
                    return p_power.ToString();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Set RF power
        /// </summary>
        /// <returns></returns>
        public bool SetRF(uint power)
        {
            try
            {
                // The frequency band is always EUROPEAN_FREQUENCY, whatever the reader was set to
                // before.
                _status = RFID_MarkTraceSDK_NEW.SetRf(_readerMemoryHandler, power, RFID_MarkTraceSDK_NEW.EUROPEAN_FREQUENCY, _readerAddr);
                if (_status != RFID_MarkTraceSDK_NEW.STATUS_OK)
                    throw new Exception();
                else
                    return true;
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Remove id from HashTable
        /// </summary>
        /// <returns></returns>
        public override bool RemoveIDFromHashTable(string key)
        {
            try
            {
                // A key that is absent counts as a failure. It raises the error event with
                // KeyNotValid and returns false. A null key makes Contains throw, which ends the
                // same way.
                if (_tagListCumulative.Contains(key))
                {
                    _tagListCumulative.Remove(key);
                    return true;
                }
                else
                    throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.KeyNotValid;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function to clear the list
        /// </summary>
        private void ClearLists()
        {
            // _changeAntennaList is not cleared here. It is cleared at the start of every poll.
            _tagListCumulative.Clear();
            _tagListRealTime.Clear();
            _tagListRealTimeOld.Clear();
            _newMembersList.Clear();
        }

        /// <summary>
        /// Start realtime reads
        /// </summary>
        /// <returns></returns>
        public override bool StartRealTimeReads()
        {
            // Si los movimientos en tiempo real se realizan mediante el modo de lectura real time
            if (!RealTimeMovs)
                return true;

            try
            {
                // Starting clears every list, so each tag present at the first poll is reported as
                // a new member.
                ClearLists();
                _realTimeReadsEnable = true;
                // habilitar el timer de Marktrace
                _timerReader.Enabled = true;
                return true;
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Stop realtime reads
        /// </summary>
        /// <returns></returns>
        public override bool StopRealTimeReads()
        {
            // Si los movimientos en tiempo real se realizan mediante el modo de lectura real time
            if (!RealTimeMovs)
                return true;

            try
            {
                // The flag is cleared first, so a poll that is running as the timer stops does not
                // turn the timer back on at its end.
                _realTimeReadsEnable = false;
                _timerReader.Enabled = false;
                return true;
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Timer event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _timerReader_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Leer lista de id's
            getTagsGen2();
        }

        /// <summary>
        /// Function based on sample code (getTagsTypeB) to get the id's on the device
        /// </summary>
        private void getTagsGen2()
        {
            // desabilitar el timer del lector para evitar problemas
            _timerReader.Enabled = false;
            // Each poll runs with the timer off, so a slow reader call delays the next poll
            // instead of overlapping it. Exceptions are caught here and not rethrown, and the line
            // after the catch turns the timer back on only while _realTimeReadsEnable is still
            // true.
            try
            {
                UInt32 tagCount = 0;
                string tagID = "";
                bool newTag = false;
                // reinicializar la lista de id's
                _tagListRealTime.Clear();
                // _newMembersList holds only the tags first seen in this poll. It is the same
                // instance passed to ActiveTagCumulativeListReceived, so a handler that keeps it
                // sees it emptied when the next poll starts.
                _newMembersList.Clear();
                _changeAntennaList.Clear();
                // Borrar el buffer interno del rfid, aunque no se lean las id's
                RFID_MarkTraceSDK_NEW.ClearIDBuffer(_readerMemoryHandler, _readerAddr);
                // The buffer holds TAG_BUFFER_SIZE entries and the loop below reads tagCount of
                // them, so the reader must never report more tags than TAG_BUFFER_SIZE. The
                // unmanaged block is freed on both branches, after every entry has been copied
                // out.
                IntPtr pTagIds = Marshal.AllocHGlobal(RFID_MarkTraceSDK_NEW.TAG_BUFFER_SIZE * Marshal.SizeOf(typeof(RFID_MarkTraceSDK_NEW.TagIds)));

                // The status is not checked. tagCount starts at 0, so if the call leaves it
                // unchanged the empty-list branch runs.
                RFID_MarkTraceSDK_NEW.Gen2MultiTagIdentify(_readerMemoryHandler, _readerAddr, ref tagCount, pTagIds);
                RFID_MarkTraceSDK_NEW.TagIds[] tagIDList = new RFID_MarkTraceSDK_NEW.TagIds[tagCount];

                // Si encuentra alguna id, la procesaremos, en caso contrario nada.
                if (tagIDList.Length != 0)
                {
                    for (int i = 0; i < tagCount; i++)
                    {
                        // Entry i starts i * SizeOf(TagIds) bytes past the start of the buffer.
                        // With a 16-byte entry, i = 3 is read at offset 48. PtrToStructure copies
                        // the entry, so the array stays valid after FreeHGlobal.
                        tagIDList[i] = (RFID_MarkTraceSDK_NEW.TagIds)Marshal.PtrToStructure(new IntPtr(pTagIds.ToInt64() + i * Marshal.SizeOf(typeof(RFID_MarkTraceSDK_NEW.TagIds))), typeof(RFID_MarkTraceSDK_NEW.TagIds));
                        // The tag string is rebuilt only for labels longer than one byte.
                        // Otherwise tagID keeps its current value.
                        if (tagIDList[i].byyLabelID.Length > 1)
                        {
                            tagID = getTagString(tagIDList[i].byyLabelID);
                        }

                        int antennaNo = tagIDList[i].byyAntenna;
                        // Montar la lista de id's en tiempo real
                        if (!_tagListRealTime.Contains(tagID))
                        {
                            // Within one poll the first antenna reported for a tag is kept.
                            // ReadTagOnce keeps the last one instead.
                            _tagListRealTime.Add(tagID, antennaNo);
                        }

                        // Si el númberro de la tarjeta ya existe en la lista, comprobar si cambia la antena, en este caso lanzaremos el evento de paso de antena
                        if (_tagListCumulative.Contains(tagID))
                        {
                            // The value is compared as strings because the table stores a boxed
                            // int. The cumulative entry keeps the antenna from the first sighting
                            // and is never updated here. A tag that stays on another antenna is
                            // therefore written to _changeAntennaList on every poll.
                            if (_tagListCumulative[tagID].ToString() != tagIDList[i].byyAntenna.ToString())
                                _changeAntennaList[tagID] = antennaNo;
                        }
                        // el número de tarjeta no existe, añadirlo a la lista, hacer saltar el evento de nuevo miembro y eliminar la lista para evitar que sea muy grande
                        else
                        {
                            // Add cannot hit a duplicate key. If one poll returns the same tag
                            // twice, the first copy is added here, and the second one finds it
                            // already in _tagListCumulative and goes to the antenna check.
                            _newMembersList.Add(tagID, antennaNo);
                            _tagListCumulative.Add(tagID, antennaNo);
                            newTag = true;
                        }
                    }

                    Marshal.FreeHGlobal(pTagIds);

                    // Lanzar eventos de cambio en la lista cumulativa y de miembros activos en tiempo real
                    if (newTag)
                    {
                        // Both events get the live tables, not copies. They must be raised before
                        // the size check below, which may clear _tagListCumulative after the
                        // handlers return.
                        ActiveCumulativeListNewRecieved(this, new ActiveCumulativeListNewRecievedEventArgs(_idDevice, _name, _tagListCumulative));
                        ActiveTagCumulativeListReceived(this, new ActiveTagCumulativeListReceivedEventArgs(_idDevice, _name, _newMembersList));
                        if (_tagListCumulative.Count > MaxNumberOfTagsCumulative)
                            _tagListCumulative.Clear();
                    }

                    // Si la lista de Real Time es distinta a la anterior mandaremos el evento de lista de Real Times
                    if (!EqualHashtable(_tagListRealTime, _tagListRealTimeOld))
                    {
                        // This is a shallow clone, which is enough because the values are boxed
                        // ints. The snapshot is what the next poll compares against, while
                        // _tagListRealTime itself is cleared at the start of every poll.
                        _tagListRealTimeOld = (Hashtable)_tagListRealTime.Clone();
                        ActiveTagRealTimeListReceived(this, new ActiveTagRealTimeListReceivedEventArgs(_idDevice, _name, _tagListRealTime));
                    }
                }
                else
                {
                    Marshal.FreeHGlobal(pTagIds);

                    // An empty real-time list is reported only once, on the change from some tags
                    // to none. Later empty polls raise nothing.
                    if (_tagListRealTimeOld.Count > 0)
                    {
                        _tagListRealTimeOld.Clear();
                        _tagListRealTime.Clear();
                        ActiveTagRealTimeListReceived(this, new ActiveTagRealTimeListReceivedEventArgs(_idDevice, _name, _tagListRealTime));
                    }
                }
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }

            // Habilitar el Timer para la recepción de datos en tiempo real, si no se han parado
            _timerReader.Enabled = _realTimeReadsEnable;
        }

        /// <summary>
        /// Compare two Hashtables
        /// </summary>
        /// <param name="newTable"></param>
        /// <param name="oldTable"></param>
        /// <returns></returns>
        private bool EqualHashtable(Hashtable newTable, Hashtable oldTable)
        {
            // The tables are equal when their counts match and every key of newTable is in
            // oldTable with the same value text. Equal counts together with that check mean the
            // key sets are the same. Keys are cast to string, so a non-string key throws
            // InvalidCastException.
            if (newTable.Count == oldTable.Count)
            {
                foreach (string str in newTable.Keys)
                {
                    if (oldTable.ContainsKey(str))
                    {
                        if (oldTable[str].ToString() != newTable[str].ToString())
                            return false;
                    }
                    else
                        return false;
                }
            }
            else
                return false;

            return true;
        }

        #endregion

        // Funciones de gestión específicas para equipos Marktrace

        #region Specific functions

        /// <summary>
        /// Read one id function.
        /// </summary>
        /// <returns></returns>
        public Hashtable ReadTagOnce()
        {
            try
            {
                UInt32 tagCount = 0;
                string tagID = "";
                Hashtable tagList = new Hashtable();
                // Borrar el buffer interno del rfid, aunque no se lean las id's
                RFID_MarkTraceSDK_NEW.ClearIDBuffer(_readerMemoryHandler, _readerAddr);

                IntPtr pTagIds = Marshal.AllocHGlobal(RFID_MarkTraceSDK_NEW.TAG_BUFFER_SIZE * Marshal.SizeOf(typeof(RFID_MarkTraceSDK_NEW.TagIds)));
                RFID_MarkTraceSDK_NEW.Gen2MultiTagIdentify(_readerMemoryHandler, _readerAddr, ref tagCount, pTagIds);
                RFID_MarkTraceSDK_NEW.TagIds[] tagIDList = new RFID_MarkTraceSDK_NEW.TagIds[tagCount];

                for (int i = 0; i < tagCount; i++)
                {
                    tagIDList[i] = (RFID_MarkTraceSDK_NEW.TagIds)Marshal.PtrToStructure(new IntPtr(pTagIds.ToInt64() + i * Marshal.SizeOf(typeof(RFID_MarkTraceSDK_NEW.TagIds))), typeof(RFID_MarkTraceSDK_NEW.TagIds));

                    // Any tag count is accepted here, including 0, which returns an empty table.
                    // Null is returned only when an exception was caught.
                    tagID = getTagString(tagIDList[i].byyLabelID);

                    // Montar la lista de id's en tiempo real
                    tagList[tagID] = tagIDList[i].byyAntenna;
                }

                Marshal.FreeHGlobal(pTagIds);

                return tagList;
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Read partial number of one id
        /// </summary>
        /// <param name="startIndex">Position where the number will start reading</param>
        /// <returns></returns>
        public string ReadTagPartialNumber(byte startIndex)
        {
            try
            {
                // The block is one byte larger than ReadPartialTagIds, and the struct is read from
                // offset 1, so the first byte the SDK writes there is skipped. Success is a return
                // of 0. The block is freed on both branches before returning or throwing.
                IntPtr pReadPartialTagIds = Marshal.AllocHGlobal(1 + Marshal.SizeOf(typeof(RFID_MarkTraceSDK_NEW.ReadPartialTagIds)));

                if (RFID_MarkTraceSDK_NEW.Gen2Read(_readerMemoryHandler, RFID_MarkTraceSDK_NEW.TAG_MEMBAK_EPC, startIndex, 1, pReadPartialTagIds, _readerAddr) == 0)
                {
                    RFID_MarkTraceSDK_NEW.ReadPartialTagIds partialTagIds = (RFID_MarkTraceSDK_NEW.ReadPartialTagIds)Marshal.PtrToStructure(new IntPtr(pReadPartialTagIds.ToInt64() + 1), typeof(RFID_MarkTraceSDK_NEW.ReadPartialTagIds));
                    string tagNumber = getTagString(partialTagIds.Id);
                    Marshal.FreeHGlobal(pReadPartialTagIds);
                    return tagNumber;
                }
                else
                {
                    Marshal.FreeHGlobal(pReadPartialTagIds);
                    throw new Exception();
                }
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Write a id in HEX string format
        /// </summary>
        /// <param name="tagID">Identification number that we want to write</param>
        /// <returns></returns>
        public bool WriteTag(string tagID, byte startIndex, string hexNumerValue)
        {
            try
            {
                // The value is parsed as hex, so "1A2B" is written as 6699. Text that is not hex,
                // or is longer than FFFFFFFF, throws and the method returns false. Only the EPC
                // bank at startIndex is written.
                UInt32 value = UInt32.Parse(hexNumerValue, System.Globalization.NumberStyles.HexNumber);
                _status = RFID_MarkTraceSDK_NEW.Gen2Write(_readerMemoryHandler, RFID_MarkTraceSDK_NEW.TAG_MEMBAK_EPC, startIndex, value, _readerAddr);
                if (_status != 0)
                    throw new Exception();
                else
                    return true;
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Convert the byte array to string whitout "-"
        /// </summary>
        /// <param name="tagIDList"></param>
        /// <returns></returns>
        private string getTagString(byte[] tagIDList)
        {
            // Each byte becomes two upper-case hex digits with no separator, so {0x0A, 0xFF} gives
            // "0AFF". An empty array gives "".
            string sTagString = string.Empty;
            for (int i = 0; i < tagIDList.Length; i++)
                sTagString += string.Format("{0:X2}", tagIDList[i]);

            return sTagString;
        }

        /// <summary>
        /// Erase the cumulative tag list
        /// </summary>
        /// <returns></returns>
        public bool EraseCumulativeTagList()
        {
            try
            {
                _tagListCumulative.Clear();
                _newMembersList.Clear();
                return true;
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.FailPlayingSound;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        #endregion
        #region implemented device methods

        /// <summary>
        /// open the door
        /// </summary>
        /// <param name="doorNumber"></param>
        /// <returns></returns>
        public override bool UnlockDoor(int delay, int doorNumber)
        {
            try
            {
                // Door numbers above 255 make Convert.ToByte throw, which ends as FailOpenDoor.
                // SetOutPort takes neither the reader handle nor its address.
                if (doorNumber < 0) 
                    return false;
                RFID_MarkTraceSDK_NEW.SetOutPort(Convert.ToByte(doorNumber), 1);
                // This blocks the calling thread for delay milliseconds. A delay of -1 waits
                // forever, and any other negative value throws.
                System.Threading.Thread.Sleep(delay);
                RFID_MarkTraceSDK_NEW.SetOutPort(Convert.ToByte(doorNumber), 0);
                return true;
            }
            catch (Exception)
            {
                _lastError = LastError.FailOpenDoor;
                _lastErrorString = GetStringFromLastError();
                // Lanzar evento de error de conexión de dispositivo.
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Connect device using Ethernet.
        /// </summary>
        /// <returns></returns>
        public override bool ConnectEthernet()
        {
            try
            {
                _status = RFID_MarkTraceSDK_NEW.ConnectReader(ref _readerMemoryHandler, 0, _port, _ip, "");
                if (_status != RFID_MarkTraceSDK_NEW.STATUS_OK)
                {
                    RFID_MarkTraceSDK_NEW.Disconnect(_readerMemoryHandler);
                    throw new Exception();
                }
                else
                {
                    _connected = true;
                    return true;
                }
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.CommunicationError;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Delete punches.
        /// </summary>
        public override bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                // Lanzar evento de error de conexión de dispositivo.
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Set device time. Only for C288
        /// </summary>
        /// <param name="timeZoneGMT"></param>
        /// <returns></returns>
        public override bool SetDeviceTime(int timeZoneGMT)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                // Lanzar evento de error de conexión de dispositivo.
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Read fingerprint.
        /// </summary>
        /// <returns></returns>
        public override string ReadFingerPrint()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.CommunicationError;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        public override DataTable ReadFingerPrintZKUSBv10()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.CommunicationError;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return new DataTable();
            }
        }

        /// <param name="idDevice"></param>
        /// <param name="doorNumber"></param>
        /// <param name="activate"></param>
        /// <returns></returns>
        public override bool SwitchRelay(string idDevice, int doorNumber, bool activate)
        {
            try
            {
                // Nothing is sent to the reader, and true is returned.
                return true;
                
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool InitSDK()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool CancelOperation()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool StartIdentifyMode()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool StartEnroll(int userId, int fingerID)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                // Unsupported, but it still returns true after raising the error event.
                return true;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetUserInfo(int dwEnrollNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return AccessUtils.AccessUtils.GenerateUserInformationTable();
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetAllUserInfo()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetAllUserInfo(bool getFingerPrint, bool getFaces, bool getPalm)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override int GetDeviceInfo(int dwInfo)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool Beep(int delayMS)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool PlaySound(int index) 
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Unlike most unsupported members, this raises no error event. Only _lastError is
                // set.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                return false;
            }
        }

        public override bool ClearLCD()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // No error event is raised, only _lastError.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                return false;
            }
        }

        public override bool WriteToLCD(int row, int col, string text)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // No error event is raised, only _lastError.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override string ProductCode()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override int GetDeviceStatus(int dwInfo)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                // Unlike most members here, this reports success and raises no error event.
                return true;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool ClearAdministrators()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool ClearAllData()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
            
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        public override bool EnableDevice(bool enable)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // No error event is raised, only _lastError.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="cardNumber"></param>
        public override void SetCardNumber(int index, uint cardNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool RefreshData()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Function SDK. Only ZK.
        /// </summary>
        /// <returns></returns>
        public override bool ReleaseMovimentsOnBuffer()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }


        public override bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.NotSupported;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                // This records NotSupported, raises the error event and still returns true.
                return true;
            }
        }

        public override bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool EnableUser(int enrollNumber, bool enable)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetUserGroup(int enrollNumber, string idGroup, int userGroup)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetGroupTZ(int groupId, ArrayList timeZoneIds)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces)
        {
            // Unlike the other overloads, this returns true without raising an error event.
            return true;
        }

        /// <summary>
        /// get the last punches
        /// </summary>
        /// <returns></returns>
        public override DataTable GetNewRecords()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                // GetGeneralLogData also fails here, so this returns null and raises the error
                // event a second time.
                return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
            }
        }


        /// <summary>
        /// Restart the clock
        /// </summary>
        /// <param name="idDevice"></param>
        /// <returns></returns>
        public override bool Restart(string idDevice)
        {
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                // Only the parameterless Restart resets the reader. This overload raises the error
                // event and returns true.
                return true;
            }
        }

        /// <summary>
        /// Unlock the door for the given time
        /// </summary>
        /// <param name="idDevice"></param>
        /// <param name="delay"></param>
        /// <param name="doorNumber"></param>
        /// <param name="manualClosing"></param>
        /// <returns></returns>
        public override bool UnlockDoor(string idDevice, int delay, int doorNumber, bool manualClosing)
        {
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                // Only UnlockDoor(delay, doorNumber) drives the output port. This overload raises
                // the error event and returns true.
                return true;
            }
        }

        /// <summary>
        /// Read any card and process the event
        /// </summary>
        /// <returns></returns>
        public override bool ReadCard()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Send to the device the action profile for this timeZone
        /// </summary>
        /// <param name="idTimeZone"></param>
        /// <param name="Sun1"></param>
        /// <param name="Sun2"></param>
        /// <param name="Sun3"></param>
        /// <param name="Mon1"></param>
        /// <param name="Mon2"></param>
        /// <param name="Mon3"></param>
        /// <param name="Tue1"></param>
        /// <param name="Tue2"></param>
        /// <param name="Tue3"></param>
        /// <param name="Wed1"></param>
        /// <param name="Wed2"></param>
        /// <param name="Wed3"></param>
        /// <param name="Thu1"></param>
        /// <param name="Thu2"></param>
        /// <param name="Thu3"></param>
        /// <param name="Fri1"></param>
        /// <param name="Fri2"></param>
        /// <param name="Fri3"></param>
        /// <param name="Sat1"></param>
        /// <param name="Sat2"></param>
        /// <param name="Sat3"></param>
        /// <param name="Hol1Time1"></param>
        /// <param name="Hol1Time2"></param>
        /// <param name="Hol1Time3"></param>
        /// <param name="Hol2Time1"></param>
        /// <param name="Hol2Time2"></param>
        /// <param name="Hol2Time3"></param>
        /// <param name="Hol3Time1"></param>
        /// <param name="Hol3Time2"></param>
        /// <param name="Hol3Time3"></param>
        /// <returns></returns>
        public override bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3)
        {
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }


        /// <summary>
        /// Set the timeZones for this user
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="idTimeZone"></param>
        /// <param name="AuthorizeDoorId"></param>
        /// <returns></returns>
        public override bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId)
        {
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        //TOOLS
        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData,
            int dwPassword, byte[] templateBytes, int versionFingerPrint)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.CommunicationError;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool CheckConnection()
        {
            // The reader is not queried, so this is true even after Disconnect.
            return true;
        }

        public override string ReadTag()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        public override bool WriteTag(string tagNumber)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override byte[] StartEnrollWithReturn(int userId, int fingerID)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }


        public override string ReadCardWithReturn()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        public override string ReadSystemInfo()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        public override string ReadConfig()
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }


        public override bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }


        public override bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool deleteInbioMultiCard(string index, string group)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        public override bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template)
        {
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult)
        {
            // An out parameter must be assigned on every path, including the catch.
            strResult = "";
            try
            {
                throw new Exception();
            }
            catch
            {
                // Lanzar evento de error de conexión de dispositivo.
                _lastError = LastError.InvalidFunction;
                _lastErrorString = GetStringFromLastError();
                ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        public override bool SendInbioInformation()
        {
            // These panel, door and configuration members do nothing and return true, or "" for
            // ScreenShot.
            return true;
        }

        public override string ScreenShot(string path)
        {
            return "";
        }

        public override bool SendTextLedPanel(int window, string text, string color, int font)
        {
            return true;
        }

        public override bool SendStaticTextLedPanel(int window, string text, string color, int font, int width, int height)
        {
            return true;
        }

        public override bool SendPictureLedPanel(int window, int width, int height, string picture)
        {
            return true;
        }

        public override bool SupremaRemoveDoor()
        {
            return true;
        }

        public override bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType)
        {
            return true;
        }

        public override bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess, int authTimeout)
        {
            return true;
        }


        public override bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted, bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper)
        {
            return true;
        }

        #endregion
    }
}
