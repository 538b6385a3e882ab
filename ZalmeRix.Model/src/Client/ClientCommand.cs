using ZalmeRix.Control;
using ZalmeRix.Model.Server;
using NLog;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZalmeRix.Model.Client
{
    /// <summary>
    /// Base class for all command targeting to the ZSDK server
    /// </summary>
    public abstract class ClientCommand : IAttachedContent
    {
        /// <summary>
        /// constructor that builds a ClientCommand given an optional server event handler and command finish handler
        /// </summary>
        /// <param name="receiveResponseEventAction"></param>
        /// <param name="commandFinishedAction"></param>
        public ClientCommand(EventHandler receiveResponseEventAction = null, EventHandler<ResponseStatus> commandFinishedAction = null)
        {
            // Each command gets a new process-wide id that is used to match the server response
            // back to this command.
            Id = GetCurrentCommandId();
            if (receiveResponseEventAction != null)
            {
                // Plain assignment is used here while the finished handler is added with +=. On a
                // freshly built object both have the same effect.
                ReceiveResposeEventHandler = receiveResponseEventAction;
            }
            if (commandFinishedAction != null)
            {
                CommandFinishedHandler += commandFinishedAction;
            }

        }

        /// <summary>
        /// set the connector to the ZSDK server
        /// </summary>
        /// <param name="connector"></param>
        public void SetHandleConnector(ZSDKServerConnector connector)
        {
            _handleConnector = connector;
        }

        /// <summary>
        /// Get the connector to the ZSDK server
        /// </summary>
        /// <returns></returns>
        public ZSDKServerConnector GetHandleConnector()
        {
            return _handleConnector;
        }

        /// <summary>
        /// Event handler that notify the client that the command is finished
        /// </summary>
        public event EventHandler<ResponseStatus> CommandFinishedHandler;

        /// <summary>
        /// Event handler that notify the client that the command status is changed
        /// </summary>
        public event EventHandler<ResponseStatus> StatusChangedHandler;
        
        /// <summary>
        /// Event handler that notify the client that the command response has arrived.
        /// The response may not represents that the command has finished.
        /// </summary>
        public event EventHandler ReceiveResposeEventHandler;
        
        /// <summary>
        /// unique id string for logging identification
        /// </summary>
        [JsonIgnore]
        public string LoggingTitle => $"{Id} / {CommandName} - {_callerIdentifier}";

        /// <summary>
        /// the time the command was sent out to the ZSDK server
        /// </summary>
        [JsonIgnore]
        public DateTime StartTime => _startTime;

        /// <summary>
        /// the last UTC time the client receives a server response for the command
        /// </summary>
        [JsonIgnore]
        public DateTime LastUpdateTime => _lastUpdateTime;

        /// <summary>
        /// the time limit in which the client waits for the server reply of the command
        /// </summary>
        [JsonIgnore]
        public TimeSpan Timeout => _timeout;

        /// <summary>
        /// set the command timeout
        /// </summary>
        /// <param name="seconds">the time in seconds that the client waits for the server response</param>
        public void setTimeout(int seconds)
        {
            // Whole seconds only, counted from StartTime. Negative or zero values make IsTimeout
            // true at once, since the elapsed time is already at least 0.
            _timeout = new TimeSpan(0, 0, seconds);
        }

        /// <summary>
        /// indicates if the command has timed out by the client side
        /// </summary>
        [JsonIgnore]
        public bool IsTimeout
        {
            get
            {
                // TimeSpan.MaxValue means "wait forever". Set it through _timeout, because
                // setTimeout cannot reach that value.
                if (Timeout == TimeSpan.MaxValue)
                {
                    return false;
                }

                // The clock only runs while the status is outside TimeoutStatus, such as Sent or
                // Executing. Pending (not yet sent) and already settled states are never timed out
                // by elapsed time.
                if (!TimeoutStatus.Contains(Status))
                {
                    if (DateTime.UtcNow-StartTime >= Timeout)
                    {
                        // Reading IsTimeout has a side effect: it moves the command to Timeout.
                        // That logs the timeout and fires CommandFinishedHandler.
                        Status = ResponseStatus.Timeout;
                        return true;
                    }
                }
                else
                {
                    if (Status == ResponseStatus.Timeout)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// the status of a command.
        /// </summary>
        [JsonIgnore]
        public ResponseStatus Status
        {
            get
            {
                return _status;
            }
            protected set
            {
                // The update time is refreshed on every assignment, even when the status does not
                // change, so repeated Executing responses count as activity.
                _lastUpdateTime = DateTime.UtcNow;
                if (_status != value)
                {
                    _status = value;
                    // Listeners are told about the change before the finished handling below. At
                    // that point TaskFinished is still false.
                    StatusChangedHandler?.Invoke(this, _status);
                    switch (_status)
                    {
                        case ResponseStatus.Pending:
                        {

                            break;
                        }
                        case ResponseStatus.Failed: 
                        {
                            if (CurrentResponse?.Error != null)
                            {
                                _logger.Error($"Command {LoggingTitle}: Error, Code: {CurrentResponse.Error.ErrorCode}");
                                _logger.Error($"Command {LoggingTitle}: Error, Message : {CurrentResponse.Error.ErrorMessage}");
                            }
                            else
                            {
                                _logger.Error($"Command {LoggingTitle}: Failed, no error response");
                            }
                            break; 
                        }
                        case ResponseStatus.Timeout:
                        {
                            _logger.Error($"Command {LoggingTitle}: Timeout, waiting time {Timeout}");
                            break;
                        }
                        default:
                        {
                            break;
                        }
                    }

                    // The finished handler fires at most once: it is cleared after it is invoked,
                    // so a later finished status raises nothing. TaskFinished is never reset.
                    if (_finishedStatus.Contains(_status))
                    {
                        TaskFinished = true;
                        CommandFinishedHandler?.Invoke(this, _status);
                        CommandFinishedHandler = null;
                    }
                }
            }
        }

        [JsonIgnore]
        public bool TaskFinished = false;

        [JsonIgnore]
        public ServerResponse CurrentResponse;

        /// <summary>
        /// explicitly set the command to failed status and get out of from waiting for response
        /// manually by regular means
        /// </summary>
        public void SetCommandToFail()
        {
            Status = ResponseStatus.Failed;
        }

        /// <summary>
        /// send out the command
        /// </summary>
        public void Send()
        {
            _startTime = DateTime.UtcNow;
            // The start time is set before the message goes out, so the timeout covers the send
            // itself. If SendMessage throws, the status stays Pending. A null connector throws
            // here, so SetHandleConnector must be called first.
            _handleConnector.SendMessage(this);
            Status = ResponseStatus.Sent;
        }

        /// <summary>
        /// explicitly set the command to timeout 
        /// </summary>
        public void Exit()
        {
            Status = ResponseStatus.Timeout;
        }

        /// <summary>
        /// the serial number that matches the response of the command. It is unique identifier that 
        /// associates ClientCommand and an subsequent <see cref="ServerResponse"/>
        /// </summary>
        public int Id { get; private set; } = 0;

        private static int _currentCommandId = 100;

        /// <summary>
        /// provides the next command id
        /// </summary>
        /// <returns></returns>
        private static int GetCurrentCommandId()
        {
            // The value returned by the increment is used, so commands built at once on several
            // threads get distinct ids. The first id issued is 101.
            return Interlocked.Increment(ref _currentCommandId);
        }

        /// <summary>
        /// the command name as defined in the ZSDK protocol
        /// </summary>
        public string CommandName
        {
            get
            {
                if (string.IsNullOrEmpty(_commandName))
                {
                    // The name comes from the class name with a leading "Command" removed, so
                    // CommandCancelCommand becomes "CancelCommand". Subclasses can override it
                    // through the protected setter.
                    var cmdName = GetType().Name;
                    //remove leading part of the class name as inferred by the protocl
                    if (cmdName.StartsWith("Command"))
                    {
                        cmdName = cmdName.Remove(0, 7);
                    }

                    _commandName = cmdName;
                }
                return _commandName;
            }
            protected set
            {
                _commandName = value;
            }
        }
        private string _commandName;

        /// <summary>
        /// the commandt timestamp in UTC format in one of the following form:
        /// YYYY-MM-DDTHH:mm:ss.ssZ or YYYY-MM-DDTHH:mm:ss.ss+/-HH:mm
        /// this represents the time when the command is sent out
        /// </summary>
        public string Timestamp => StartTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// handle server response and notify both the client and the library of the received response
        /// subsequently after the response
        /// </summary>
        /// <param name="response"></param>
        public void ReceivedResponse(ServerResponse response)
        {
            CurrentResponse = response;
            // The payload is converted lazily through this command's GetResponse, which may be
            // overridden, when Payload is first read.
            CurrentResponse.SetResponseDataFunc(GetResponse);
            // The status is set before the response event is raised, so a status that finishes the
            // command fires CommandFinishedHandler first.
            Status = CurrentResponse.Status;
            if (Status == ResponseStatus.OK)
            {
                // The response event is raised only for OK and Executing. Failed, Timeout and
                // other statuses only go through the status handling.
                ReceiveResposeEventHandler?.Invoke(this, new EventArgs());
            }
            if (Status == ResponseStatus.Executing)
            {
                ReceiveResposeEventHandler?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// the virtual function must be overridden by the base implementation, this function is used to cast into and return a concrete 
        /// <see cref="IServerResponseData"/> type of the response payload from server.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        /// <exception cref="InvalidCastException"></exception>
        public virtual IServerResponseData GetResponse(object response)
        {
            // A null response throws NullReferenceException here, as does any type other than
            // string, bool or long (for example JObject or JArray) in this base version, which
            // throws InvalidCastException.
            var type = response.GetType();
            if (type == typeof(string))
            {
                return new ServerReponseDataString((string)response);
            }

            if (type == typeof(bool))
            {
                return new ServerResponseDataBool((bool)response);
            }

            if (type == typeof(long))
            {
                return new ServerResponseDataLong((long)response);
            }

            throw new InvalidCastException($"Type casting is invalid on {type}");
        }

        /// <summary>
        /// restrict which status should be handled for time out
        /// </summary>
        static List<ResponseStatus> TimeoutStatus = new List<ResponseStatus>()
        {
            ResponseStatus.Pending,
            ResponseStatus.OK,
            ResponseStatus.Failed,
            ResponseStatus.Unsupported,
            ResponseStatus.Timeout,
            ResponseStatus.Canceled
        };

        /// <summary>
        /// restrict which status should be consider as command finish
        /// </summary>
        static List<ResponseStatus> _finishedStatus = new List<ResponseStatus>()
        {
            ResponseStatus.OK,
            ResponseStatus.Failed,
            ResponseStatus.Unsupported,
            ResponseStatus.Timeout,
            ResponseStatus.Canceled
        };

        /// <summary>
        /// member method to put request attached content
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<string, object> GetAttachedContent()
        {
            return _attachedContent;
        }

        #region members
        /// <summary>
        /// Used only as the suffix in LoggingTitle.
        /// </summary>
        protected string _callerIdentifier = "ZMQSession";
        ZSDKServerConnector _handleConnector;
        private Logger _logger = ZSDKClientSession.GetInstance().GetLogger();
        /// <summary>
        /// The default timeout is 3 seconds.
        /// </summary>
        protected TimeSpan _timeout = new TimeSpan(0, 0, 3);
        private ResponseStatus _status = ResponseStatus.Pending;
        protected Dictionary<string, object> _attachedContent = new Dictionary<string, object>();
        private DateTime _startTime;
        private DateTime _lastUpdateTime;
        #endregion
    }
}
