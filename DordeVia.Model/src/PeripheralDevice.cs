using DordeVia.Model.Client;
using DordeVia.Model.Client.DeviceInfo;
using DordeVia.Model.Client.Transactions;
using ZalmeRix.Control;
using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace DordeVia.Model
{
    /// <summary>
    /// Wraps one terminal known to the device server by its ID, sends commands to it through the
    /// shared connector and caches its serial number and firmware version.
    /// </summary>
    public class PeripheralDevice
    {
        private ZSDKServerConnector _handleConnector;
        private bool _connected = false;

        public PeripheralProduct Product;

        private Logger _logger = ZSDKClientSession.GetInstance().GetLogger();

        /// <summary>
        /// Commands sent and not yet finished, keyed by command Id; entries are added after sending
        /// and removed by CommandFinished.
        /// </summary>
        private ConcurrentDictionary<int, ClientCommand> _currentCommands = new ConcurrentDictionary<int, ClientCommand>();

        private string _serialNumber;
        private string _firmwareVersion;

        /// <summary>
        /// Both lookups are fired asynchronously, so the cached serial number and firmware version
        /// stay null until their responses arrive.
        /// </summary>
        public PeripheralDevice(string deviceID, ZSDKServerConnector handleConnector)
        {
            this.ID = deviceID;
            this._handleConnector = handleConnector;
            SendCommand<CommandGetDeviceSerialNumber>(args: null, receiveResponseAction: null, commandFinishedAction: null, async: true);
            SendCommand<CommandGetDeviceFirmwareVersion>(args: null, receiveResponseAction: null, commandFinishedAction: null, async: true);
        }

        public bool Connected
        {
            get { return this._connected; }
            set
            {
                if (this._connected != value)
                {
                    this._connected = value;
                }
            }
        }

        public string GetID()
        {
            return this.ID;
        }

        public string ID { get; private set; }


        /// <summary>
        /// Falls back to the server's device ID until a serial number has been received, so log
        /// lines for one device can show two different identifiers.
        /// </summary>
        public string GetDeviceIdentifier()
        {
            if (string.IsNullOrEmpty(_serialNumber))
            {
                return ID;
            }
            return _serialNumber;
        }

        /// <summary>
        /// Returns the cached value at once and may start another asynchronous request; the value
        /// it returns can still be null.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                if (string.IsNullOrEmpty(_serialNumber) || !_currentCommands.Any(s => s.GetType() == typeof(CommandGetDeviceSerialNumber)))
                {
                    SendCommand<CommandGetDeviceSerialNumber>(args: null, receiveResponseAction: null, commandFinishedAction: null, async: true);
                }
                return _serialNumber;
            }
        }

        /// <summary>
        /// Attached by GetReceiveResponseAction to every serial-number command, so any response
        /// overwrites the cached serial number.
        /// </summary>
        public void GetDeviceSerialNumberAction(object sender, EventArgs e)
        {
            CommandGetDeviceSerialNumber command = sender as CommandGetDeviceSerialNumber;
            this._serialNumber = command.CurrentResponsePayload.ToString();
            _logger.Info("Device " + GetDeviceIdentifier() + ": set serial number: " + _serialNumber);
        }

        /// <summary>
        /// Same pattern as SerialNumber: returns the cached value, which may be null, and can
        /// trigger a fresh asynchronous request.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_firmwareVersion) || !_currentCommands.Any(s => s.GetType() == typeof(CommandGetDeviceFirmwareVersion)))
                {
                    SendCommand<CommandGetDeviceFirmwareVersion>(args: null, receiveResponseAction: null, commandFinishedAction: null, async: true);
                }
                return _firmwareVersion;
            }
        }

        /// <summary>
        /// Attached to every firmware-version command; each response replaces the cached firmware
        /// version.
        /// </summary>
        public void GetFirmwareVersionAction(object sender, EventArgs e)
        {
            CommandGetDeviceFirmwareVersion command = sender as CommandGetDeviceFirmwareVersion;
            this._firmwareVersion = command.CurrentResponsePayload.ToString();
            _logger.Info("Device " + GetDeviceIdentifier() + ": set firmware version: " + _firmwareVersion);
        }

    //=============================================================================
    public T SendCommand<T>(object[] args = null, EventHandler receiveResponseAction = null,
            EventHandler<ResponseStatus> commandFinishedAction = null, bool async = true)
            where T : ClientCommand, new()
        {
            // Rejected before any constructor lookup, so no command of this type is ever built or
            // sent.
            if (typeof(T) == typeof(CommandUmfgSecureTaskControl))
            {
                throw new NotImplementedException("ZSDK Server needs to provide this function as external api. Use MiscSendDataCommand( UMFGStartSecureTask/UMFGStopSecureTask ) as alternative.");
            }

            _logger.Info("Device " + GetDeviceIdentifier() + ": create command " + typeof(T).ToString().Split('.').Last());

            //assemble callback functions
            Type commandtype = typeof(T);
            // Built-in handlers come first in the delegate chain, so the caches are set before the
            // caller's response handler runs.
            EventHandler onReceiveResponse = GetReceiveResponseAction(commandtype);
            if (receiveResponseAction != null)
            {
                onReceiveResponse += receiveResponseAction;
            }
            // CommandFinished is always the first finish handler, so the command leaves
            // _currentCommands before the caller's handler runs.
            EventHandler<ResponseStatus> onCommandFinished = new EventHandler<ResponseStatus>(CommandFinished);
            if (commandFinishedAction != null)
            {
                onCommandFinished += commandFinishedAction;
            }

            // Matches a constructor of the form (Func<string> id, args..., Func<string>
            // identifier, EventHandler, EventHandler<ResponseStatus>); extra arguments go in after
            // the first parameter.
            var constructorArgs = new List<Type> { typeof(Func<string>), typeof(Func<string>), typeof(EventHandler), typeof(EventHandler<ResponseStatus>) };
            if (args != null)
            {
                // Matching uses the runtime type of each argument, so a null entry in args throws
                // here, and types must match the constructor exactly.
                constructorArgs.InsertRange(1, args.Select(s => s.GetType()));
            }
            var constructor = commandtype.GetConstructor(constructorArgs.ToArray());
            if (constructor == null)
            {
                throw new Exception("Can't find class constructor");
            }

            // Values must follow the same order as constructorArgs, or Invoke receives arguments
            // in the wrong positions.
            List<object> commandArgs = new List<object> { new Func<string>(GetID), new Func<string>(GetDeviceIdentifier), onReceiveResponse, onCommandFinished };
            if (args != null)
                commandArgs.InsertRange(1, args);

            T command = (T)constructor.Invoke(commandArgs.ToArray());

            SendCommand(command);

            // The synchronous path polls every 200 ms with no upper bound of its own; it relies on
            // the command setting TaskFinished, for example when its timeout expires.
            if (!async)
            {
                while (!command.TaskFinished)
                {
                    Thread.Sleep(200);
                }

                // Any status other than OK, the server's success, is raised as
                // ZSDKProcessException carrying the full server response.
                if (command.CurrentResponse.Status != ResponseStatus.OK)
                {
                    throw new ZSDKProcessException(command.CurrentResponse);
                }

                return command;
            }

            return command;
        }

        public T SendCommand<T>(bool async, object[] args = null) where T : ClientCommand, new()
        {
            return SendCommand<T>(args, null, null, async);
        }

        private void CommandFinished(object sender, ResponseStatus e)
        {
            _currentCommands.TryRemove((sender as ClientCommand).Id, out _);
        }

        /// <summary>
        /// The timeout is given in seconds; the command is tracked only after the connector call
        /// returns.
        /// </summary>
        private void SendCommand(ClientCommand command, int timeout = 3)
        {
            command.setTimeout(timeout);
            this._handleConnector.SendCommand(command);
            _currentCommands.TryAdd(command.Id, command);
        }

        /// <summary>
        /// The timeout is in milliseconds and becomes whole seconds for the tracked command by
        /// integer division, for example 3000 gives 3 and 1500 gives 1.
        /// </summary>
        public CommandMiscSendDataCommandNEO MiscSendDataCommand(MiscCommand commandType, int[] processedData = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ResponseStatus> commandFinishedAction = null, int timeout = 3000)
        {
            _logger.Info(string.Format("Device {0}: create command to {1}", GetDeviceIdentifier(), commandType));
            CommandMiscSendDataCommandNEO command = new CommandMiscSendDataCommandNEO(GetID, commandType, processedData, timeout, GetDeviceIdentifier, receiveResponseAction, commandFinishedAction);
            SendCommand(command, timeout / 1000);
            return command;
        }

        public CommandMiscSendDataCommandNEO MiscSendDataCommand(int command, int subCommand, int[] data, EventHandler receiveResponseAction = null, EventHandler<ResponseStatus> commandFinishedAction = null, int timeout = 3000)
        {
            _logger.Info(string.Format("Device {0}: create command to {1},{2}", GetDeviceIdentifier(), command, subCommand));
            var miscCommand = new CommandMiscSendDataCommandNEO(GetID, command, subCommand, data, timeout, GetDeviceIdentifier, receiveResponseAction, commandFinishedAction);
            SendCommand(miscCommand, timeout / 1000);
            return miscCommand;
        }

        /// <summary>
        /// Returns null for any other command type; delegate += on null then leaves only the
        /// caller's handler.
        /// </summary>
        public EventHandler GetReceiveResponseAction(Type commandType)
        {
            if (commandType == typeof(CommandGetDeviceFirmwareVersion))
            {
                return new EventHandler(GetFirmwareVersionAction);
            }
            else if (commandType == typeof(CommandGetDeviceSerialNumber))
            {
                return new EventHandler(GetDeviceSerialNumberAction);
            }
            else
            {
                return null;
            }
        }

        //=============================================================================
        // Convenience methods for single responses
        //=============================================================================
        public string GetFirmwareVersion()
        {
            // Blocks until the command finishes, and throws ZSDKProcessException on any status
            // other than success.
            return SendCommand<CommandGetDeviceFirmwareVersion>(false)
                .CurrentResponsePayload?.ToString();
        }

        public string GetRT1050FirmwareVersion()
        {
            return SendCommand<CommandGetDeviceRT1050FirmwareVersion>(false)
                .CurrentResponsePayload?.ToString();
        }

        public string GetSerialNumber()
        {
            return SendCommand<CommandGetDeviceSerialNumber>(false)
                .CurrentResponsePayload?.ToString();
        }

        public string GetModuleVersions()
        {
            return SendCommand<CommandGetDeviceModuleVersions>(false)
                .CurrentResponsePayload?.ToString();
        }

        public string GetBootLoaderVersion()
        {
            return SendCommand<CommandGetBootLoaderVersion>(false)
                .CurrentResponsePayload?.ToString();
        }

        public string GetHardwareInformation()
        {
            return SendCommand<CommandGetHardwareInformation>(false)
                .CurrentResponsePayload?.ToString();
        }

        public void PkiRKI()
        {
            SendCommand<CommandPkiRKI>(false);
        }

        /// <summary>
        /// Unlike the string getters, this one has no null check on the payload.
        /// </summary>
        public DateTime GetDeviceTime()
        {
            return SendCommand<CommandGetDeviceTime>(false)
                .CurrentResponsePayload.Time;
        }

        public string GetEthernetMacAdressCommand()
        {
            return SendCommand<CommandGetEthernetMacAddress>(false)
                .CurrentResponsePayload?.ToString();
        }

        public ServerResponseDataSelfCheckTime Get24HRSelfCheckTime()
        {
            return SendCommand<CommandGet24HRSelfCheckTime>(false)
                .CurrentResponsePayload;
        }

        // Transactions ==========

        public CommandStartTransaction StartTransactionAsync(StartTransactionRequestData startTransactionData,
            EventHandler receiveResponseAction, EventHandler<ResponseStatus> commandFinishedAction)
        {
            return SendCommand<CommandStartTransaction>(new object[] { startTransactionData }, receiveResponseAction: receiveResponseAction, commandFinishedAction: commandFinishedAction, async: true);
        }

        public CommandAuthenticateTransaction AuthenticateTransaction(EventHandler receiveResponseAction, EventHandler<ResponseStatus> commandFinishedAction)
        {
            return SendCommand<CommandAuthenticateTransaction>(null, receiveResponseAction, commandFinishedAction, async: false);
        }

        public CommandStartEMVTransaction CommandStartEMVTransactionAsync(TransactionEMVDataRequest startTransactionData,
            EventHandler receiveResponseAction, EventHandler<ResponseStatus> commandFinishedAction)
        {
            return SendCommand<CommandStartEMVTransaction>(new object[] { startTransactionData }, receiveResponseAction: receiveResponseAction, commandFinishedAction: commandFinishedAction, async: true);
        }

        /// <summary>
        /// The timeout is passed as a boxed int to the command's constructor, so that constructor
        /// must take an int in that position.
        /// </summary>
        public CommandStartTransactionMSR StartTransactionMSRAsync(int timeout = 30,
            EventHandler receiveResponseAction = null, EventHandler<ResponseStatus> commandFinishedAction = null)
        {
            return SendCommand<CommandStartTransactionMSR>(new object[] { timeout }, receiveResponseAction: receiveResponseAction, commandFinishedAction: commandFinishedAction, async: true);
        }

        public Boolean GetAutoAuthenticate()
        {
            return SendCommand<CommandGetAutoAuthenticate>(false).CurrentResponsePayload.Data;
        }

        public void SetAutoAuthenticate(Boolean autoAuthenticate)
        {            
            SendCommand<CommandSetAutoAuthenticate>(new object[]{autoAuthenticate}, null, null, false);
        }


        public void SetAllowFallback(Boolean allowFallBack)
        {
            SendCommand<CommandSetAllowFallback>(new object[] { allowFallBack }, null, null, false);
        }

        public CommandCancelTransaction CancelTransactionAsync(bool resetTransaction,
            EventHandler receiveResponseAction, EventHandler<ResponseStatus> commandFinishedAction)
        {
            return SendCommand<CommandCancelTransaction>(new object[] { resetTransaction }, receiveResponseAction: receiveResponseAction, commandFinishedAction: commandFinishedAction, true);
        }

        public CommandCompleteTransaction CompleteTransactionAsync(bool wentOnline, byte[] authCode,
            EventHandler receiveResponseAction = null, EventHandler<ResponseStatus> commandFinishedAction = null)
        {
            return SendCommand<CommandCompleteTransaction>(new object[] { wentOnline, authCode }, receiveResponseAction, commandFinishedAction, async: true);
        }
    }
}
