/*
 * Drives an RFID reader through the RfidApi library over a serial port or TCP, and fits it to the
 * DeviceConnection contract. After a connect, StartRealTimeReads turns on a polling timer. Each
 * poll reads up to 100 tag IDs, turns every ID into a hex string and merges it into a cumulative
 * table that the remove and erase methods also change. IDs not seen before are raised through the
 * base list events. A second timer is started by ConnectEthernet and pushed back whenever a poll
 * returns tags; when it fires, it calls Restart, which disconnects, waits, reconnects by TCP and
 * restores the polling state. Most operations catch their own errors, record _lastError, raise the
 * base error event and return a failure value, and most biometric, user, log and display members
 * only take that path or return a fixed value.
 */
using System;
using System.Collections;
using System.Data;
using DeviceConnections;
using System.Timers;
using AccessUtils;
using RfidApiLib;
using System.Threading;
using System.Globalization;

namespace MarktraceNewDeviceConnector
{
    /// <summary>
    /// One instance owns one RfidApi session. Both timers raise Elapsed on thread-pool threads, so
    /// the tag tables and the _realTimeReadsEnable flag are touched both by timer handlers and by
    /// callers on other threads. The connection settings go straight to DeviceConnection, and the
    /// device type is fixed to Marktrace.
    /// </summary>
    public class MarktraceDeviceConnector : DeviceConnection
    {
        #region Attributes
        IntPtr _readerMemoryHandler;
        /// <summary>
        /// Return code of the latest RfidApi call that reports one. Every check of it in this class
        /// treats zero as success and any other value as failure.
        /// </summary>
        int _status;
        /// <summary>
        /// Cached by the ReaderAddr getter, which overwrites it on every read. It is 0xff when no
        /// device address is configured.
        /// </summary>
        uint _readerAddr;
        /// <summary>
        /// After a poll that added new tags, the cumulative table is emptied once it holds more
        /// than this many entries, that is, 301 or more. Every tag read after that is reported as
        /// new again.
        /// </summary>
        int MaxNumberOfTagsCumulative = 300;
        /// <summary>
        /// Polling timer, with its interval taken from the base TimerBufferInterval. It is enabled
        /// only while real-time reads are on, and getTagsGen2 switches it off for the length of
        /// each poll.
        /// </summary>
        System.Timers.Timer _timerReader;
        /// <summary>
        /// Every tag ID seen since the last clear, mapped to its antenna string. It uses the
        /// synchronized wrapper because the poll thread adds to it while RemoveIDFromHashTable and
        /// EraseCumulativeTagList may run on caller threads.
        /// </summary>
        Hashtable _tagListCumulative;
        /// <summary>
        /// IDs read in the latest poll only. It is cleared at the start of every poll and refilled
        /// with one entry per distinct ID.
        /// </summary>
        Hashtable _tagListRealTime;
        Hashtable _tagListRealTimeOld;
        /// <summary>
        /// IDs first seen in the current poll. It is passed with the tag-list event, is
        /// synchronized like the cumulative table, and is reset at the start of the next poll.
        /// </summary>
        Hashtable _newMembersList;
        /// <summary>
        /// IDs that are already in the cumulative table but whose stored antenna string differs
        /// from the current read. It is rebuilt on every poll.
        /// </summary>
        Hashtable _changeAntennaList;
        /// <summary>
        /// The polling state the connector wants. getTagsGen2 re-enables the timer from this flag
        /// when a poll ends, so clearing the flag stops polling even if a poll is running at that
        /// moment.
        /// </summary>
        bool _realTimeReadsEnable = false;
        /// <summary>
        /// Single reader session object. The serial port, the TCP socket, tag reads and writes, RF
        /// power and output ports all go through it.
        /// </summary>
        RfidApi api;
        /// <summary>
        /// Reconnect watchdog. ConnectEthernet starts it and Disconnect stops it, and each poll
        /// that returns tags restarts its countdown.
        /// </summary>
        private System.Timers.Timer _timerRestartConnection;
        /// <summary>
        /// 300000 ms is five minutes. Restart runs once the watchdog has gone this long without a
        /// poll returning tags, including when no polling is active at all.
        /// </summary>
        private const int timerRestartInterval = 300000;
        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Nothing here touches the reader. Both timers start disabled, and the serial port or
        /// socket opens only when ConnectCOM or ConnectEthernet is called.
        /// </summary>
        public MarktraceDeviceConnector(string idDevice, string name, string location, int comPort, int bountRate, int tcp_port, string ip, bool enable, bool timeDevice, bool accessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int secondsToIgnoreMovementsFromIntegrationDevice, bool realTimeMovs)
            : base(idDevice, name, location, comPort, bountRate, ip, tcp_port, enable, timeDevice, accessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards, useGroups, addHoursInDaylightSavings, deviceTimeZone, valueAddInSummerTime, timeAndAccessMovementDefinedInDevice, exclusiveTaskDevice, secondsToIgnoreMovementsFromIntegrationDevice, realTimeMovs)
        {
            _deviceType = DeviceConnection.DevicesType.Marktrace; //set her the device type

            // Goes through the ReaderAddr getter, which parses the base field _deviceAddress as
            // hex. A value that is not valid hex throws here and aborts construction, because the
            // getter catches nothing.
            _readerAddr = ReaderAddr;
            // AutoReset keeps its default of true. getTagsGen2 compensates by disabling the timer
            // on entry and re-arming it on exit.
            _timerReader = new System.Timers.Timer(this.TimerBufferInterval);
            _timerReader.Enabled = false;
            _timerReader.Elapsed += new ElapsedEventHandler(_timerReader_Elapsed);

            // The cumulative and new-member tables are wrapped as synchronized because other
            // threads can reach them. The per-poll tables are used only inside getTagsGen2 and
            // ClearLists.
            _tagListCumulative = Hashtable.Synchronized(new Hashtable());
            _tagListRealTime = new Hashtable();
            _tagListRealTimeOld = new Hashtable();
            _newMembersList = Hashtable.Synchronized(new Hashtable());
            _changeAntennaList = new Hashtable();

            // One RfidApi object serves the whole lifetime of the connector. Connect and
            // disconnect only open and close its port or socket.
            api = new RfidApi(); // CHAMADA DA DLL

            // Created disabled with a five-minute interval. It only starts counting after a
            // successful ConnectEthernet.
            this._timerRestartConnection = new System.Timers.Timer();
            this._timerRestartConnection.Enabled = false;
            this._timerRestartConnection.Interval = timerRestartInterval;
            this._timerRestartConnection.Elapsed += new System.Timers.ElapsedEventHandler(this._timerRestartConnection_Elapsed);
        }
        #endregion Constructors

        #region Events


        /// <summary>
        /// Runs on a thread-pool thread. Because AutoReset is on, it repeats every five minutes
        /// until polls that return tags push it back or Disconnect stops it. Restart stops this
        /// timer and starts it again on a successful reconnect.
        /// </summary>
        private void _timerRestartConnection_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Restart();
        }

        /// <summary>
        /// Detaches only the poll handler. A new delegate instance can remove the old one because
        /// delegates compare equal when they share target and method. The restart watchdog handler
        /// stays attached.
        /// </summary>
        public void UnRegisterEvents()
        {
            _timerReader.Elapsed -= new ElapsedEventHandler(_timerReader_Elapsed);
        }
        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the physic reader address. Valid values are from 1 to 255
        /// </summary>
        uint ReaderAddr
        {
            // Parses the configured address as hex digits, for example "1A" gives 26 and "FF"
            // gives 255. A null or empty address gives 0xff. A "0x" prefix or other non-hex text
            // throws FormatException, and more than eight digits throws OverflowException.
            get
            {
                if (_deviceAddress != null && _deviceAddress != "")
                    _readerAddr = UInt32.Parse(_deviceAddress, System.Globalization.NumberStyles.HexNumber);
                else
                    _readerAddr = 0xff;

                return _readerAddr;
            }
        }
        

        #endregion Properties

        #region Methods
        /// <summary>
        /// Opens "COM" plus the configured port number, for example port 3 gives "COM3", then sets
        /// the baud rate. A non-zero open status goes to the error path. Success leaves _connected
        /// and the restart watchdog as they were; only ConnectEthernet sets those.
        /// </summary>
        public override bool ConnectCOM()
        {
            try
            {
                string port_name = "COM" + _comPort.ToString();

                _status = api.OpenCommPort(port_name);
                if (_status == 0)
                {
                    // The baud rate is applied to the port only after it has been opened
                    // successfully.
                    api.BaudRate = _bountRate;
                    if(_status == 0)
                        return true;
                    else
                    {
                        // Closes the port before throwing, so a failed setup does not leave it
                        // open for the next attempt.
                        api.CloseCommPort();
                        throw new Exception();
                    }
                }
                else
                    throw new Exception();
            }
            catch (Exception)
            {
                // The error path shared by every failure: it records ConnectError, builds its
                // text, raises the base error event with this device's ID, name and IP, and
                // returns false.
                _lastError = LastError.ConnectError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Disconnect the device and release it for another thread connect.
        /// </summary>
        /// <returns>Returns a boolean indication if the reader is disconnected.</returns>
        public override bool Disconnect()
        {
            // Stops polling, closes both links and stops the watchdog. Every step is attempted in
            // one try, so an exception from the library skips the steps after it and reports
            // CloseError.
            try
            {
                // Polling stops first, so no new poll can start while the links are being closed.
                _timerReader.Enabled = false;

                // The flag is cleared as well, so a poll that is already running does not
                // re-enable the timer when it finishes.
                _realTimeReadsEnable = false;

                // Both the serial port and the TCP link are closed whichever one was opened, so
                // one method serves both kinds of connection.
                api.CloseCommPort();
                api.TcpCloseConnect();
                this._connected = false;

                // Stops the watchdog so that it does not reopen a connection that was closed on
                // purpose.
                this._timerRestartConnection.Stop();

                return true;
            }
            catch (Exception)
            {
                _lastError = LastError.CloseError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Rebuilds the TCP connection. It is called by the watchdog and by callers, and it keeps
        /// real-time polling on or off as it was before.
        /// </summary>
        public override bool Restart()
        {
            try
            {
                // The flag is saved before Disconnect clears it, so the earlier polling state can
                // be restored after the reconnect.
                bool realTimeReads = _realTimeReadsEnable;
                this.Disconnect();

                // A two-second pause between close and reconnect. It blocks the calling thread,
                // which is a timer thread when the watchdog fires.
                Thread.Sleep(2000);

                // Always reconnects by TCP to _ip and _port, even if the earlier link was serial.
                // A failure raises ConnectEthernet's own ConnectError event, then this method's
                // RestarError event. Polling then stays off, because the saved flag is only
                // restored on success.
                if (!this.ConnectEthernet())
                    throw new Exception();

                //Retoma as leituras em tempo real que o Disconnect parou
                _realTimeReadsEnable = realTimeReads;
                // The timer is enabled only when polling was on before, so a restart never starts
                // reads nobody asked for.
                _timerReader.Enabled = realTimeReads;
            }
            catch
            {
                _lastError = LastError.RestarError;

                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Formats the two bytes the reader returns as "major.minor", for example 2 and 15 give
        /// "2.15". Only an exception from the call leads to the error path and an empty string.
        /// </summary>
        public override string FirmwareVersion()
        {
            try
            {
                byte Major = 0;
                byte Minor = 0;
                api.GetFirmwareVersion(ref Major, ref Minor);

                return Major.ToString() + "." + Minor.ToString();
            }
            catch
            {
                _lastError = LastError.FirmwareVersionError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return "";
            }
        }

        /// <summary>
        /// Returns the output power byte as a decimal string, for example 14 gives "14". A non-zero
        /// status records TagReadingError and returns an empty string.
        /// </summary>
        public string GetRF()
        {
            try
            {
                byte rf_output_power = 0;
                byte setrfoutputpowercontrol = 0;

                _status = api.GetRf(ref rf_output_power, ref setrfoutputpowercontrol);

                if (_status == 0)
                {
                    string power = rf_output_power.ToString();
                    return power;
                }
                else
                {
                    throw new Exception();
                }
            }
            catch
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return "";
            }
        }

        /// <summary>
        /// Sets the power of the transmission.
        /// </summary>
        /// <param name="power">Valid range is from 0 to 0x0e. When the antenna is connected,
        /// the reader gets the max power from the antenna eeprom even if value out of range is provided.</param>
        public bool SetRF(uint power)
        {
            byte _modo = 0x02;

            // This conversion runs outside the try. A power value above 255 throws
            // OverflowException to the caller instead of giving false. The documented range 0 to
            // 0x0e is 0 to 14.
            byte _power = Convert.ToByte(power);

            try
            {
                // A zero status returns true. Any other status takes the TagReadingError path and
                // returns false.
                _status = api.SetRf(_power, _modo);

                if (_status == 0)
                    return true;
                else
                    throw new Exception();
            }
            catch
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Removes one tag ID from the cumulative table. The next poll that reads that tag treats
        /// it as new again and raises both list events. A key that is not present raises the error
        /// event and returns false.
        /// </summary>
        public override bool RemoveIDFromHashTable(string key)
        {
            try
            {
                if (_tagListCumulative.Contains(key))
                {
                    _tagListCumulative.Remove(key);
                    return true;
                }
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.RemoveIDFromHashTableError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Empties every tag table except _changeAntennaList, which getTagsGen2 rebuilds on each
        /// poll anyway.
        /// </summary>
        private void ClearLists()
        {
            _tagListCumulative.Clear();
            _tagListRealTime.Clear();
            _tagListRealTimeOld.Clear();
            _newMembersList.Clear();
        }

        /// <summary>
        /// When RealTimeMovs is false, the call reports success without starting anything.
        /// </summary>
        public override bool StartRealTimeReads()
        {
            if(!RealTimeMovs) return true;
            try
            {
                // The tables are cleared first, so every tag in range at the first poll is
                // reported as new.
                ClearLists();

                // The flag is set before the timer starts, so the first poll re-arms the timer
                // when it ends.
                _realTimeReadsEnable = true;
                _timerReader.Enabled = true;

                return true;
            }
            catch
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Reports success without action when RealTimeMovs is false. Otherwise it clears the flag
        /// as well as disabling the timer, so a poll in progress does not turn polling back on.
        /// </summary>
        public override bool StopRealTimeReads()
        {
            if (!RealTimeMovs) return true;
            try
            {
                _realTimeReadsEnable = false;
                _timerReader.Enabled = false;

                return true;
            }
            catch
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Elapsed handler of the polling timer. It runs on a thread-pool thread and does a full
        /// poll each time.
        /// </summary>
        private void _timerReader_Elapsed(object sender, ElapsedEventArgs e)
        {
            //Call the function to get the tags
            getTagsGen2();
        }

        /// <summary>
        /// One poll cycle. It reads the buffered tag IDs from the reader, sorts each ID into the
        /// per-poll, new-member and changed-antenna tables, raises the list events when anything
        /// new appeared, and re-arms the timer. Errors are reported through the error event and
        /// never stop the re-arm step.
        /// </summary>
        private void getTagsGen2()
        {
            // Disabled on entry so that no second Elapsed starts while the reader call is running.
            // Because the timer is re-armed at the end, the gap between polls is one full interval
            // measured from the end of each poll.
            _timerReader.Enabled = false;
            try
            {
                //define variables
                byte ReadRate = 0;         //Number of tags has been read
                string _tag; //string to store the numbers of a tag
                bool novaLeitura = false;
                // Room for at most 100 tag IDs of 12 bytes each in one poll.
                byte[,] ID_Buffer = new byte[100, 12];		//Buffer for store EPC come from readers.
                byte AntennaID = 0;
                // Every entry this method records gets this antenna string.
                string antena = "0";
   
                // Only the per-poll tables are reset here. The cumulative table keeps its contents
                // across polls.
                _tagListRealTime.Clear();
                _newMembersList.Clear();
                _changeAntennaList.Clear();

                //Limpa o ID_Buffer antes das leituras.
                api.ClearIdBuf();

                //Call EPC DLL function to read the label	
                api.EpcMultiTagIdentify(ref ID_Buffer, ref ReadRate, ref AntennaID);

                // Any tag read pushes the watchdog back. Setting Interval on a running
                // System.Timers.Timer restarts its countdown, so Restart comes only after five
                // minutes in which no poll returned tags. When ReadRate is zero the countdown
                // carries on.
                if (ReadRate > 0)
                    _timerRestartConnection.Interval = timerRestartInterval;

                //Check if there was any reads
                for (int i = 0; i < ReadRate; i++)
                {
                    _tag = "";
                    // Each 12-byte row becomes 24 upper-case hex characters, two per byte. For
                    // example, bytes 0x0A and 0xFF give "0AFF". Only rows below ReadRate are read.
                    for (int j = 0; j < 12; j++)
                    {
                        _tag = _tag + string.Format("{0:X2}", ID_Buffer[i, j]);
                    }

                    //Verifica se eh uma leitura em tempo real ou nao e joga para as listas correspondentes
                    if (!_tagListRealTime.Contains(_tag))
                    {
                        _tagListRealTime.Add(_tag, antena);
                    }
                    // A known ID whose stored antenna string differs from this read goes to the
                    // change table. An unknown ID goes to both the new-member and cumulative
                    // tables and marks the poll as having new reads. A second copy of the same ID
                    // in one buffer is already known by then, so it is not counted twice.
                    if (_tagListCumulative.Contains(_tag))
                    {
                        if (_tagListCumulative[_tag].ToString() != antena)
                        {
                            _changeAntennaList.Add(_tag, antena);
                        }
                    }
                    else
                    {
                        _newMembersList.Add(_tag, antena);
                        _tagListCumulative.Add(_tag, antena);
                        novaLeitura = true;
                    }
                }

                // Events are raised only when at least one new ID appeared. The first event
                // carries the whole cumulative table and the second carries only this poll's new
                // IDs. Polls that see only known tags raise nothing.
                if (novaLeitura)
                {
                    base.ActiveCumulativeListNewRecieved(this, new ActiveCumulativeListNewRecievedEventArgs(_idDevice, _name, _tagListCumulative));
                    base.ActiveTagCumulativeListReceived(this, new ActiveTagCumulativeListReceivedEventArgs(_idDevice, _name, _newMembersList));

                    // The size check comes after the events, so handlers see the full table before
                    // it is emptied. For example, with 300 known tags and 2 new ones the table
                    // holds 302, which is above 300, so it is cleared and every tag is reported
                    // afresh on the next poll.
                    if (_tagListCumulative.Count > this.MaxNumberOfTagsCumulative)
                        _tagListCumulative.Clear();
                }
            }
            catch (Exception)
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));
            }

            // Re-armed from the flag on both the success and the error path. A Stop or Disconnect
            // that happens during the poll therefore leaves the timer off.
            _timerReader.Enabled = _realTimeReadsEnable;
        }

        /// <summary>
        /// Returns true when both tables have the same count and every key of newTable is in
        /// oldTable with an equal ToString value. For example, {A:"0"} against {A:"0"} gives true,
        /// and against {A:"1"} or {B:"0"} gives false. Equal counts plus every new key found in the
        /// old table mean the old table has no extra keys. Values must be non-null, because
        /// ToString is called on both sides.
        /// </summary>
        private bool EqualHashtable(Hashtable newTable, Hashtable oldTable)
        {
            if (newTable.Count == oldTable.Count)
            {
                foreach (var key in newTable.Keys)
                {
                    if (oldTable.ContainsKey(key))
                    {
                        if (oldTable[key].ToString() == newTable[key].ToString())
                            continue;

                        else
                            return false;
                    }
                    else
                        return false;
                }
            }
            else
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// A single read that leaves the polling tables, the events and the watchdog alone. It
        /// returns a new table mapping each ID to "0", an empty table when no tag answered, and
        /// null after an error.
        /// </summary>
        public Hashtable ReadTagOnce()
        {
            try
            {
                byte ReadRate = 0;         //Number of tags has been read
                string _tag; //string to store the numbers of a tag
                Hashtable readerTagList = new Hashtable();
                byte[,] ID_Buffer = new byte[100, 12];		//Buffer for store EPC come from readers.
                byte AntennaID = 0;
                string antena = "0";

                api.ClearIdBuf();
                //Call EPC DLL function to read the label	
                api.EpcMultiTagIdentify(ref ID_Buffer, ref ReadRate, ref AntennaID);

                //Check if there was any reads
                for (int i = 0; i < ReadRate; i++)
                {
                    _tag = "";
                    for (int j = 0; j < 12; j++)
                    {
                        _tag = _tag + string.Format("{0:X2}", ID_Buffer[i, j]);
                    }

                    // The indexer overwrites an existing key instead of throwing, so an ID that
                    // appears twice in the buffer ends up as one entry.
                    readerTagList[_tag] = antena;
                }

                return readerTagList;
            }
            catch (Exception)
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return null;
            }
        }


        /// <summary>
        /// Reads the tag number
        /// </summary>
        public string ReadTagPartialNumber(byte startIndex)
        {
            // Reads group 0x01 with length 0x01 from startIndex into a 16-byte buffer. The whole
            // buffer is converted, so a successful result is always 32 hex characters, and bytes
            // still at their initial zero appear as "00". A non-zero return gives an empty string
            // and TagReadingError.
            byte tagGroup = 0x01;
            byte length = 0x01;
            byte[] Epc = new byte[16];
            try
            {
                if (api.EpcRead(tagGroup, startIndex, length, ref Epc) == 0)
                    return getTagString(Epc);
                else
                    throw new Exception();
            }
            catch
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return "";
            }
        }

        public bool WriteTag(string tagID, byte startIndex, string hexNumerValue)
        {
            byte tagGroup = 0x01;
            try
            {
                // The value is hex digits parsed to 16 bits, for example "1A2B" gives 6699.
                // Non-hex text, a "0x" prefix or a value above FFFF throws inside the try and
                // returns false after the error event.
                ushort NumberStart = UInt16.Parse(hexNumerValue, NumberStyles.HexNumber);
                // Writes to group 0x01 at startIndex. A non-zero status is treated as failure.
                _status = api.EpcWrite(tagGroup, startIndex, NumberStart);
                if (_status != 0)
                    throw new Exception();
                return true;
            }
            catch
            {
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Two upper-case hex digits per byte, in array order. For example, {0x01, 0xAB} gives
        /// "01AB", and an empty array gives an empty string.
        /// </summary>
        private string getTagString(byte[] tagIDList)
        {
            string tag = string.Empty;
            for (int i = 0; i < tagIDList.Length; i++)
            {
                tag = tag + String.Format("{0:X2}", tagIDList[i]);
            }
            return tag;
        }

        /// <summary>
        /// Forgets every tag seen so far without stopping polling, so the next poll reports every
        /// tag in range as new and raises both list events.
        /// </summary>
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
                _lastError = LastError.TagReadingError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }


        /// <summary>
        /// Pulses an output port: it sets the port to 1, blocks the calling thread for delay
        /// milliseconds, then sets it to 0. A negative doorNumber returns false with no error
        /// event. A doorNumber above 255 makes Convert.ToByte throw, which records
        /// UnlockReaderError and returns false.
        /// </summary>
        public override bool UnlockDoor(int delay, int doorNumber)
        {
            try
            {
                if (doorNumber < 0)
                    return false;

                //trata a device da catraca para liberar somente o giro da porta em questao
                api.SetOutPort(Convert.ToByte(doorNumber), 1);

                System.Threading.Thread.Sleep(delay);

                api.SetOutPort(Convert.ToByte(doorNumber), 0);

                return true;
            }
            catch (Exception)
            {
                _lastError = LastError.UnlockReaderError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Opens the TCP link to _ip and _port. A zero status marks the connector connected and
        /// starts the watchdog. Any other status closes the socket before taking the ConnectError
        /// path.
        /// </summary>
        public override bool ConnectEthernet()
        {
            try
            {
                _status = api.TcpConnectReader(_ip, _port);

                if (_status == 0)
                {
                    this._connected = true;

                    // From here Restart runs every five minutes, unless polls that return tags
                    // keep pushing it back.
                    this._timerRestartConnection.Start();

                    return true;
                }
                else
                {
                    api.TcpCloseConnect();
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                _lastError = LastError.ConnectError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Clears the device log.
        /// </summary>
        /// <param name="byPeriod">if set to <c>true</c> only logs in entered range will be deleted.</param>
        /// <param name="startDate">Start Date (only if the previous parameter equals true)</param>
        /// <param name="endDate">End Date (only if the previous parameter equals true)</param>
        public override bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            #region nao suportado protocolo marktrace
            // This operation is marked as not supported by the Marktrace protocol. The try throws
            // at once, so every call records ReadLogError, raises the error event and returns
            // false, whatever the date arguments are.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        /// <summary>
        /// Sets the device time according to the computer one.
        /// </summary>
        /// <returns>Returns a boolean indication of success.</returns>
        public override bool SetDeviceTime(int timeZoneGMT)
        {
            #region nao suportado protocolo marktrace
            // The reader clock is never set. Every call takes the error path and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        /// <summary>
        /// Reads the fingerprint template.
        /// </summary>
        /// <returns>Returns the finger print code (packed string).</returns>
        public override string ReadFingerPrint()
        {
            #region nao suportado protocolo marktrace
            // Fingerprints are not supported. Every call records ConnectError, raises the error
            // event and returns an empty string.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ConnectError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return string.Empty;
            }
            #endregion
        }

        public override DataTable ReadFingerPrintZKUSBv10()
        {
            #region nao suportado protocolo marktrace
            // Returns an empty DataTable rather than null, so callers get a table with no rows
            // after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ConnectError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return new DataTable();
            }
            #endregion
        }

        public override bool SwitchRelay(string idDevice, int doorNumber, bool activate)
        {
            #region nao suportado protocolo marktrace
            // Returns true without any reader call. Relay switching here does not touch the output
            // ports that UnlockDoor uses.
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool InitSDK()
        {
            #region nao suportado protocolo marktrace
            // There is no separate SDK setup for this reader. Every call reports ReadLogError and
            // returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool CancelOperation()
        {
            #region nao suportado protocolo marktrace
            // Always takes the error path and returns false, because the reader has no pending
            // operation to cancel.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool StartIdentifyMode()
        {
            #region nao suportado protocolo marktrace
            // Identify mode is not supported. Every call raises the error event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool StartEnroll(int userId, int fingerID)
        {
            #region nao suportado protocolo marktrace
            // Enrollment is not supported. Every call raises the error event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword)
        {
            #region nao suportado protocolo marktrace
            // Enroll data is not accepted. Every call raises the error event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            #region nao suportado protocolo marktrace
            // Same error path as the five-argument overload; the template bytes are not sent.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length)
        {
            #region nao suportado protocolo marktrace
            // Face data is not supported. Every call raises the error event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime)
        {
            #region nao suportado protocolo marktrace
            // User records are not stored on this reader. This overload returns false after the
            // error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime)
        {
            #region nao suportado protocolo marktrace
            // Also not supported, but this overload returns true after raising the error event,
            // unlike the eight-argument overload.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override DataTable GetUserInfo(int dwEnrollNumber)
        {
            #region nao suportado protocolo marktrace
            // After the error event it returns the table built by
            // AccessUtils.GenerateUserInformationTable instead of null.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return AccessUtils.AccessUtils.GenerateUserInformationTable();
            }
            #endregion
        }

        public override DataTable GetAllUserInfo()
        {
            #region nao suportado protocolo marktrace
            // Returns null after the error event, so callers must check for null before reading
            // rows.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return null;
            }
            #endregion
        }

        public override DataTable GetAllUserInfo(bool getFingerPrint, bool getFaces, bool getPalm)
        {
            #region nao suportado protocolo marktrace
            // The flags have no effect. Every call raises the error event and returns null.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return null;
            }
            #endregion
        }

        public override int GetDeviceInfo(int dwInfo)
        {
            #region nao suportado protocolo marktrace
            // Returns -1 after the error event for any requested info code.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return -1;
            }
            #endregion
        }

        public override bool Beep(int delayMS)
        {
            #region nao suportado protocolo marktrace
            // Beep is not supported. Every call raises the error event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool PlaySound(int index)
        {
            #region nao suportado protocolo marktrace
            // Records ReadLogError but raises no error event, then returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();

                return false;
            }
            #endregion
        }

        public override bool ClearLCD()
        {
            #region nao suportado protocolo marktrace
            // Records the error without raising the event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();

                return false;
            }
            #endregion
        }

        public override bool WriteToLCD(int row, int col, string text)
        {
            #region nao suportado protocolo marktrace
            // The reader has no display for text. The error is recorded without an event, and the
            // call returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();

                return false;
            }
            #endregion
        }

        public override string ProductCode()
        {
            #region nao suportado protocolo marktrace
            // Returns an empty string after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return string.Empty;
            }
            #endregion
        }

        public override int GetDeviceStatus(int dwInfo)
        {
            #region nao suportado protocolo marktrace
            // Returns -1 after the error event for any status code.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return -1;
            }
            #endregion
        }

        public override DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            #region nao suportado protocolo marktrace
            // Returns null after the error event. GetNewRecords relies on this method for its
            // result.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return null;
            }
            #endregion
        }

        public override bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber)
        {
            #region nao suportado protocolo marktrace
            // Records ReadLogError without raising the event, then returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();

                return true;
            }
            #endregion
        }

        public override DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            #region nao suportado protocolo marktrace
            // Returns null after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return null;
            }
            #endregion
        }

        public override bool ClearAdministrators()
        {
            #region nao suportado protocolo marktrace
            // Always reports failure after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool ClearAllData()
        {
            #region nao suportado protocolo marktrace
            // Always reports failure after the error event. The local tag tables are not touched;
            // EraseCumulativeTagList clears those.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool EnableDevice(bool enable)
        {
            #region nao suportado protocolo marktrace
            // Records the error without raising the event and returns false. Polling is started
            // and stopped by StartRealTimeReads and StopRealTimeReads instead.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();

                return false;
            }
            #endregion
        }

        public override void SetCardNumber(int index, uint cardNumber)
        {
            #region nao suportado protocolo marktrace
            // A void method, so the only trace of the call is the recorded error and the error
            // event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));
            }
            #endregion
        }

        public override bool RefreshData()
        {
            #region nao suportado protocolo marktrace
            // Always reports failure after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool ReleaseMovimentsOnBuffer()
        {
            #region nao suportado protocolo marktrace
            // Returns false after the error event. Tag reads reach callers through the list events
            // raised by polling, not through a movement buffer.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3)
        {
            #region nao suportado protocolo marktrace
            // Records TimeSegError and raises the event, but returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.TimeSegError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event, then returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool EnableUser(int enrollNumber, bool enable)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event, then returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetUserGroup(int enrollNumber, string idGroup, int userGroup)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event, then returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetGroupTZ(int groupId, ArrayList timeZoneIds)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event, then returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event, then returns true; the week table is ignored.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event, then returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates)
        {
            #region nao suportado protocolo marktrace
            // Same as the overload without scheduleGroup: error event, then true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces)
        {
            // Returns true without recording an error or raising any event.
            return true;
        }

        public override DataTable GetNewRecords()
        {
            #region nao suportado protocolo marktrace
            // Raises two error events: one here, then another from GetGeneralLogData, which the
            // catch calls for its result. The call therefore returns null.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
            }
            #endregion
        }

        public override bool Restart(string idDevice)
        {
            #region nao suportado protocolo marktrace
            // Does not call the parameterless Restart. It raises the error event and returns true,
            // leaving the connection as it is.
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool UnlockDoor(string idDevice, int delay, int doorNumber, bool manualClosing)
        {
            #region nao suportado protocolo marktrace
            // Does not pulse any port; only UnlockDoor(delay, doorNumber) does. It raises the
            // error event and returns true.
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool ReadCard()
        {
            #region nao suportado protocolo marktrace
            // Raises the error event and returns false. Tags are read through polling, ReadTagOnce
            // or ReadTagPartialNumber.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3)
        {
            #region nao suportado protocolo marktrace
            // Time zones are not sent to the reader. Every call raises the error event and returns
            // true.
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event and returns true.
            try
            {
                throw new Exception();
            }
            catch (Exception)
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint)
        {
            #region nao suportado protocolo marktrace
            // Records ConnectError rather than ReadLogError, raises the event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ConnectError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool CheckConnection()
        {
            // Returns true without querying the reader or reading _connected.
            return true;
        }

        public override string ReadTag()
        {
            #region nao suportado protocolo marktrace
            // Returns an empty string after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return "";
            }
            #endregion
        }

        public override bool WriteTag(string tagNumber)
        {
            #region nao suportado protocolo marktrace
            try
            {
                // This overload always fails after the error event. WriteTag(tagID, startIndex,
                // hexNumerValue) is the one that writes to the tag.
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override byte[] StartEnrollWithReturn(int userId, int fingerID)
        {
            #region nao suportado protocolo marktrace
            // Returns null after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return null;
            }
            #endregion
        }

        public override string ReadCardWithReturn()
        {
            #region nao suportado protocolo marktrace
            // Returns an empty string after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return "";
            }
            #endregion
        }

        public override string ReadSystemInfo()
        {
            #region nao suportado protocolo marktrace
            // Returns an empty string after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return "";
            }
            #endregion
        }

        public override string ReadConfig()
        {
            #region nao suportado protocolo marktrace
            // Returns an empty string after the error event.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return "";
            }
            #endregion
        }

        public override bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port)
        {
            #region nao suportado protocolo marktrace
            // Network settings are not changed. Every call raises the error event and returns
            // true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event and returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool deleteInbioMultiCard(string index, string group)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event and returns true.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return true;
            }
            #endregion
        }

        public override bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template)
        {
            #region nao suportado protocolo marktrace
            // Raises the error event and returns false.
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult)
        {
            #region nao suportado protocolo marktrace
            // The out parameter is assigned before the try, because C# requires it on every path
            // out of the method, including the catch.
            strResult = "";
            try
            {
                throw new Exception();
            }
            catch
            {
                _lastError = LastError.ReadLogError;
                _lastErrorString = GetStringFromLastError();
                base.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, this._lastErrorString));

                return false;
            }
            #endregion
        }

        public override bool SendInbioInformation()
        {
            // Returns true without any reader call.
            return true;
        }

        public override string ScreenShot(string path)
        {
            // Returns an empty string; nothing is captured or written to path.
            return "";
        }

        public override bool SendTextLedPanel(int window, string text, string color, int font)
        {
            // Reports success without sending anything; the LED panel members below behave the
            // same way.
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

        /// <summary>
        /// Reports success without any reader call; the door, auth and system configuration members
        /// below behave the same way.
        /// </summary>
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


        #endregion Methods
    }
}
