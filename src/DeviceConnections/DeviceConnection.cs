using System;
using System.Collections;
using System.Data;

namespace DeviceConnections
{
    /// <summary>
    /// Base class of the device connectors that the access-control program loads.
    /// </summary>
    public abstract class DeviceConnection
    {
        #region Enums
        /// <summary>
        /// Kinds of device that a connector drives.
        /// </summary>
        public enum DevicesType
        {
            Marktrace,
            MarkTraceRFID
        }

        /// <summary>
        /// Errors that a connector reports.
        /// </summary>
        public enum LastError
        {
            ConnectError,
            CloseError,
            RestarError,
            FirmwareVersionError,
            TagReadingError,
            RemoveIDFromHashTableError,
            UnlockReaderError,
            ReadLogError,
            TimeSegError,
            CommunicationError,
            FailDisconnectingDevice,
            FailRestartDevice,
            InitDeviceError,
            FailPlayingSound,
            KeyNotValid,
            FailOpenDoor,
            InvalidFunction,
            NotSupported
        }
        #endregion Enums

        #region Attributes
        protected string _idDevice;
        protected string _name;
        protected int _comPort;
        protected int _bountRate;
        protected string _ip;
        protected int _port;
        protected string _deviceAddress;
        protected DevicesType _deviceType;
        protected bool _connected;
        protected LastError _lastError;
        protected string _lastErrorString;
        #endregion Attributes

        #region Constructors
        protected DeviceConnection(string idDevice, string name, string location, int comPort, int bountRate, string ip, int tcp_port, bool enable, bool timeDevice, bool accessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards, bool useGroups, int addHoursInDaylightSavings, int deviceTimeZone, int valueAddInSummerTime, bool timeAndAccessMovementDefinedInDevice, bool exclusiveTaskDevice, int secondsToIgnoreMovementsFromIntegrationDevice, bool realTimeMovs)
        {
            _idDevice = idDevice;
            _name = name;
            _comPort = comPort;
            _bountRate = bountRate;
            _ip = ip;
            _port = tcp_port;
            RealTimeMovs = realTimeMovs;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets whether the device gives its movements in real time.
        /// </summary>
        protected bool RealTimeMovs { get; }

        /// <summary>
        /// Gets the period of the real-time reads, in milliseconds.
        /// </summary>
        protected int TimerBufferInterval { get; } = 1000;
        #endregion Properties

        #region Events
        /// <summary>
        /// Raised when the device reports an error.
        /// </summary>
        public event EventHandler<DeviceConnErrorEventArgs> OnErrorConnectingDevice;

        /// <summary>
        /// Raised with the cumulative tag list when new tags are read.
        /// </summary>
        public event EventHandler<ActiveCumulativeListNewRecievedEventArgs> OnActiveCumulativeListNewRecieved;

        /// <summary>
        /// Raised with the tags that are new to the cumulative tag list.
        /// </summary>
        public event EventHandler<ActiveTagCumulativeListReceivedEventArgs> OnActiveTagCumulativeListReceived;

        /// <summary>
        /// Raised with the tags in the field when they change.
        /// </summary>
        public event EventHandler<ActiveTagRealTimeListReceivedEventArgs> OnActiveTagRealTimeListReceived;

        /// <summary>
        /// Raises the error event.
        /// </summary>
        protected void ErrorConnectingDevice(object sender, DeviceConnErrorEventArgs e)
        {
            OnErrorConnectingDevice?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises the cumulative tag list event.
        /// </summary>
        protected void ActiveCumulativeListNewRecieved(object sender, ActiveCumulativeListNewRecievedEventArgs e)
        {
            OnActiveCumulativeListNewRecieved?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises the new tags event.
        /// </summary>
        protected void ActiveTagCumulativeListReceived(object sender, ActiveTagCumulativeListReceivedEventArgs e)
        {
            OnActiveTagCumulativeListReceived?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises the real-time tag list event.
        /// </summary>
        protected void ActiveTagRealTimeListReceived(object sender, ActiveTagRealTimeListReceivedEventArgs e)
        {
            OnActiveTagRealTimeListReceived?.Invoke(sender, e);
        }
        #endregion Events

        #region Methods
        /// <summary>
        /// Gets a readable message for the last error.
        /// </summary>
        protected string GetStringFromLastError()
        {
            switch (_lastError)
            {
                case LastError.ConnectError:
                    return "Error connecting to the device.";
                case LastError.CloseError:
                    return "Error closing the connection with the device.";
                case LastError.RestarError:
                    return "Error restarting the device.";
                case LastError.FirmwareVersionError:
                    return "Error reading the firmware version.";
                case LastError.TagReadingError:
                    return "Error reading or writing tags.";
                case LastError.RemoveIDFromHashTableError:
                    return "The tag is not in the cumulative list.";
                case LastError.UnlockReaderError:
                    return "Error opening the door.";
                case LastError.ReadLogError:
                    return "The device does not support this operation.";
                case LastError.TimeSegError:
                    return "The device does not support time segments.";
                case LastError.CommunicationError:
                    return "Error communicating with the device.";
                case LastError.FailDisconnectingDevice:
                    return "Error disconnecting the device.";
                case LastError.FailRestartDevice:
                    return "Error restarting the device.";
                case LastError.InitDeviceError:
                    return "Error initializing the device.";
                case LastError.FailPlayingSound:
                    return "Error in the reader operation.";
                case LastError.KeyNotValid:
                    return "The key is not valid.";
                case LastError.FailOpenDoor:
                    return "Error opening the door.";
                case LastError.InvalidFunction:
                    return "The function is not valid for this device.";
                default:
                    return "The operation is not supported.";
            }
        }
        #endregion Methods

        #region Device operations
        /// <summary>
        /// Connects to the device over its serial port.
        /// </summary>
        public abstract bool ConnectCOM();

        /// <summary>
        /// Disconnects the device.
        /// </summary>
        public abstract bool Disconnect();

        /// <summary>
        /// Restarts the device.
        /// </summary>
        public abstract bool Restart();

        /// <summary>
        /// Gets the firmware version of the device.
        /// </summary>
        public abstract string FirmwareVersion();

        /// <summary>
        /// Removes a tag from the cumulative tag list.
        /// </summary>
        public abstract bool RemoveIDFromHashTable(string key);

        /// <summary>
        /// Starts the real-time reads.
        /// </summary>
        public abstract bool StartRealTimeReads();

        /// <summary>
        /// Stops the real-time reads.
        /// </summary>
        public abstract bool StopRealTimeReads();

        /// <summary>
        /// Opens a door for the given time, in milliseconds.
        /// </summary>
        public abstract bool UnlockDoor(int delay, int doorNumber);

        /// <summary>
        /// Connects to the device over Ethernet.
        /// </summary>
        public abstract bool ConnectEthernet();

        /// <summary>
        /// Clears the device log.
        /// </summary>
        public abstract bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Sets the device time.
        /// </summary>
        public abstract bool SetDeviceTime(int timeZoneGMT);

        /// <summary>
        /// Reads a fingerprint template.
        /// </summary>
        public abstract string ReadFingerPrint();

        /// <summary>
        /// Reads fingerprint templates from a ZK USB reader.
        /// </summary>
        public abstract DataTable ReadFingerPrintZKUSBv10();

        /// <summary>
        /// Switches a relay of the device.
        /// </summary>
        public abstract bool SwitchRelay(string idDevice, int doorNumber, bool activate);

        /// <summary>
        /// Initializes the device SDK.
        /// </summary>
        public abstract bool InitSDK();

        /// <summary>
        /// Cancels the running device operation.
        /// </summary>
        public abstract bool CancelOperation();

        /// <summary>
        /// Starts the identification mode.
        /// </summary>
        public abstract bool StartIdentifyMode();

        /// <summary>
        /// Starts the enrollment of a fingerprint.
        /// </summary>
        public abstract bool StartEnroll(int userId, int fingerID);

        /// <summary>
        /// Sends the enrollment data of a user.
        /// </summary>
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword);

        /// <summary>
        /// Sends the enrollment data of a user with its template.
        /// </summary>
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes);

        /// <summary>
        /// Sends a face template of a user.
        /// </summary>
        public abstract bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length);

        /// <summary>
        /// Sends the information of a user.
        /// </summary>
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime);

        /// <summary>
        /// Sends the information of a user with its access and group.
        /// </summary>
        public abstract bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime);

        /// <summary>
        /// Gets the information of a user.
        /// </summary>
        public abstract DataTable GetUserInfo(int dwEnrollNumber);

        /// <summary>
        /// Gets the information of all users.
        /// </summary>
        public abstract DataTable GetAllUserInfo();

        /// <summary>
        /// Gets the information of all users with their biometric data.
        /// </summary>
        public abstract DataTable GetAllUserInfo(bool getFingerPrint, bool getFaces, bool getPalm);

        /// <summary>
        /// Gets a device information value.
        /// </summary>
        public abstract int GetDeviceInfo(int dwInfo);

        /// <summary>
        /// Makes the device beep.
        /// </summary>
        public abstract bool Beep(int delayMS);

        /// <summary>
        /// Plays a sound on the device.
        /// </summary>
        public abstract bool PlaySound(int index);

        /// <summary>
        /// Clears the device display.
        /// </summary>
        public abstract bool ClearLCD();

        /// <summary>
        /// Writes a text on the device display.
        /// </summary>
        public abstract bool WriteToLCD(int row, int col, string text);

        /// <summary>
        /// Gets the product code of the device.
        /// </summary>
        public abstract string ProductCode();

        /// <summary>
        /// Gets a device status value.
        /// </summary>
        public abstract int GetDeviceStatus(int dwInfo);

        /// <summary>
        /// Gets the device log.
        /// </summary>
        public abstract DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Deletes the enrollment data of a user.
        /// </summary>
        public abstract bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber);

        /// <summary>
        /// Gets the enrollment data of a user.
        /// </summary>
        public abstract DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber);

        /// <summary>
        /// Clears the device administrators.
        /// </summary>
        public abstract bool ClearAdministrators();

        /// <summary>
        /// Clears all the device data.
        /// </summary>
        public abstract bool ClearAllData();

        /// <summary>
        /// Enables or disables the device.
        /// </summary>
        public abstract bool EnableDevice(bool enable);

        /// <summary>
        /// Sets a card number.
        /// </summary>
        public abstract void SetCardNumber(int index, uint cardNumber);

        /// <summary>
        /// Refreshes the device data.
        /// </summary>
        public abstract bool RefreshData();

        /// <summary>
        /// Releases the movements kept in the device buffer.
        /// </summary>
        public abstract bool ReleaseMovimentsOnBuffer();

        /// <summary>
        /// Sets the access periods of time.
        /// </summary>
        public abstract bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3);

        /// <summary>
        /// Sets the time zones of a user.
        /// </summary>
        public abstract bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds);

        /// <summary>
        /// Enables or disables a user.
        /// </summary>
        public abstract bool EnableUser(int enrollNumber, bool enable);

        /// <summary>
        /// Sets the group of a user.
        /// </summary>
        public abstract bool SetUserGroup(int enrollNumber, string idGroup, int userGroup);

        /// <summary>
        /// Sets the time zones of a group.
        /// </summary>
        public abstract bool SetGroupTZ(int groupId, ArrayList timeZoneIds);

        /// <summary>
        /// Sets the information of a time zone.
        /// </summary>
        public abstract bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone);

        /// <summary>
        /// Sends all the information of a user.
        /// </summary>
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates);

        /// <summary>
        /// Sends all the information of a user with its schedule group.
        /// </summary>
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates);

        /// <summary>
        /// Sends all the information of a user with its faces.
        /// </summary>
        public abstract bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, string RFIDCardnumber, int numberOfFingers, byte[] templates, int cardCustomID, int scheduleGroup, DataTable dtFaces);

        /// <summary>
        /// Gets the new records of the device log.
        /// </summary>
        public abstract DataTable GetNewRecords();

        /// <summary>
        /// Restarts the given device.
        /// </summary>
        public abstract bool Restart(string idDevice);

        /// <summary>
        /// Opens a door of the given device.
        /// </summary>
        public abstract bool UnlockDoor(string idDevice, int delay, int doorNumber, bool manualClosing);

        /// <summary>
        /// Reads a card.
        /// </summary>
        public abstract bool ReadCard();

        /// <summary>
        /// Sends the action profile of a time zone.
        /// </summary>
        public abstract bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3);

        /// <summary>
        /// Sets the time zone of a user for a door.
        /// </summary>
        public abstract bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId);

        /// <summary>
        /// Sends the enrollment data of a user in the given fingerprint version.
        /// </summary>
        public abstract bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint);

        /// <summary>
        /// Checks the connection with the device.
        /// </summary>
        public abstract bool CheckConnection();

        /// <summary>
        /// Reads a tag.
        /// </summary>
        public abstract string ReadTag();

        /// <summary>
        /// Writes a tag.
        /// </summary>
        public abstract bool WriteTag(string tagNumber);

        /// <summary>
        /// Starts the enrollment of a fingerprint and returns its template.
        /// </summary>
        public abstract byte[] StartEnrollWithReturn(int userId, int fingerID);

        /// <summary>
        /// Reads a card and returns its number.
        /// </summary>
        public abstract string ReadCardWithReturn();

        /// <summary>
        /// Reads the device system information.
        /// </summary>
        public abstract string ReadSystemInfo();

        /// <summary>
        /// Reads the device configuration.
        /// </summary>
        public abstract string ReadConfig();

        /// <summary>
        /// Sets the device network configuration.
        /// </summary>
        public abstract bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port);

        /// <summary>
        /// Sets a multi-card group of an Inbio controller.
        /// </summary>
        public abstract bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5);

        /// <summary>
        /// Deletes a multi-card group of an Inbio controller.
        /// </summary>
        public abstract bool deleteInbioMultiCard(string index, string group);

        /// <summary>
        /// Sends a palm template of a user.
        /// </summary>
        public abstract bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template);

        /// <summary>
        /// Runs a data command on an Inbio controller.
        /// </summary>
        public abstract bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult);

        /// <summary>
        /// Sends the information of an Inbio controller.
        /// </summary>
        public abstract bool SendInbioInformation();

        /// <summary>
        /// Takes a screenshot of the device.
        /// </summary>
        public abstract string ScreenShot(string path);

        /// <summary>
        /// Sends a text to a LED panel window.
        /// </summary>
        public abstract bool SendTextLedPanel(int window, string text, string color, int font);

        /// <summary>
        /// Sends a static text to a LED panel window.
        /// </summary>
        public abstract bool SendStaticTextLedPanel(int window, string text, string color, int font, int width, int height);

        /// <summary>
        /// Sends a picture to a LED panel window.
        /// </summary>
        public abstract bool SendPictureLedPanel(int window, int width, int height, string picture);

        /// <summary>
        /// Removes a Suprema door.
        /// </summary>
        public abstract bool SupremaRemoveDoor();

        /// <summary>
        /// Adds a Suprema door.
        /// </summary>
        public abstract bool SupremaAddDoor(string doorName, int timeout, int relay, int doorPort, int doorSwitchType);

        /// <summary>
        /// Sets the Suprema authentication configuration.
        /// </summary>
        public abstract bool SupremaAuthConfig(string authMode, bool useServerMatching, bool useFullAccess, int authTimeout);

        /// <summary>
        /// Sets the Suprema system configuration.
        /// </summary>
        public abstract bool SupremSystemConfig(int timezone, bool syncTime, bool useInterphone, bool keyEncrypted, bool useJobCode, bool useAlphanumericID, int cameraFrequency, bool secureTamper);
        #endregion Device operations
    }
}
