using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;

namespace ZalmeRix.Control
{
    /// <summary>
    /// Connection to a ZSDK server over ZeroMQ. Commands go out as one JSON message each; a
    /// receive loop routes each <see cref="ServerResponse"/> to its command by ResponseId, answers
    /// each <see cref="ServerCommand"/> and moves commands that get no reply in time to Timeout.
    /// A command's replies and timeout, and so its handlers, run in turn off the receive loop, so
    /// a handler may send a command and wait for its reply.
    /// </summary>
    public class ZSDKServerConnector : IDisposable
    {
        /// <summary>
        /// connects to the ZSDK server at the given address, such as "tcp://127.0.0.1:5555"
        /// </summary>
        /// <param name="serverAddress"></param>
        public ZSDKServerConnector(string serverAddress)
        {
            ServerAddress = serverAddress;
            _socket = new DealerSocket();
            _socket.Connect(serverAddress);
            _loop = new Thread(Run) { IsBackground = true, Name = "ZSDKServerConnector" };
            _loop.Start();
        }

        /// <summary>
        /// the address of the ZSDK server
        /// </summary>
        public string ServerAddress { get; private set; }

        /// <summary>
        /// hands the connector to the command, tracks it by Id and sends it out
        /// </summary>
        /// <param name="command"></param>
        public void SendCommand(ClientCommand command)
        {
            command.SetHandleConnector(this);
            // The lock keeps a reply from being handled before the command has marked itself Sent.
            lock (_commandLock)
            {
                _commands[command.Id] = command;
                command.Send();
            }
        }

        /// <summary>
        /// writes a command: its own properties with its attached content at the top level
        /// </summary>
        /// <param name="command"></param>
        public void SendMessage(ClientCommand command)
        {
            var message = JObject.FromObject(command);
            foreach (var content in command.GetAttachedContent())
            {
                message[content.Key] = content.Value == null ? JValue.CreateNull() : JToken.FromObject(content.Value);
            }
            _logger.Debug($"Send {command.LoggingTitle}");
            _outgoing.Enqueue(message.ToString(Formatting.None));
        }

        /// <summary>
        /// writes a response to a server command
        /// </summary>
        /// <param name="response"></param>
        public void SendMessage(ClientResponse response)
        {
            _outgoing.Enqueue(JsonConvert.SerializeObject(response));
        }

        /// <summary>
        /// stops the receive loop and closes the connection
        /// </summary>
        public void Dispose()
        {
            _running = false;
            _loop.Join();
        }

        private void Run()
        {
            var lastTimeoutCheck = DateTime.UtcNow;
            while (_running)
            {
                while (_outgoing.TryDequeue(out var outgoing))
                {
                    _socket.SendFrame(outgoing);
                }
                if (_socket.TryReceiveFrameString(TimeSpan.FromMilliseconds(20), out var message))
                {
                    try
                    {
                        Receive(message);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, "Could not handle server message");
                    }
                }
                if (DateTime.UtcNow - lastTimeoutCheck >= TimeSpan.FromMilliseconds(200))
                {
                    lastTimeoutCheck = DateTime.UtcNow;
                    CheckTimeouts();
                }
            }
            _socket.Dispose();
        }

        private void Receive(string message)
        {
            var json = JsonConvert.DeserializeObject<JObject>(message, _readSettings);
            if (json["ResponseId"] != null)
            {
                var response = json.ToObject<ServerResponse>();
                lock (_commandLock)
                {
                    if (_commands.TryGetValue(response.ResponseId, out var command))
                    {
                        Dispatch(command, () =>
                        {
                            if (!command.TaskFinished) command.ReceivedResponse(response);
                        });
                    }
                }
            }
            else if (json["ServerCommandName"] != null)
            {
                var serverCommand = json.ToObject<ServerCommand>();
                // The client handles no server command, so each is answered Unsupported.
                new ClientResponse(this) { ServerResponseId = serverCommand.Id, StatusType = StatusType.Unsupported }.Send();
            }
        }

        private void CheckTimeouts()
        {
            lock (_commandLock)
            {
                foreach (var command in _commands.Values)
                {
                    if (command.TaskFinished)
                    {
                        _commands.TryRemove(command.Id, out _);
                        _work.Remove(command.Id);
                    }
                    else if (!_work.TryGetValue(command.Id, out var work) || work.IsCompleted)
                    {
                        // Reading IsTimeout moves an overdue command to Timeout.
                        Dispatch(command, () => _ = command.IsTimeout);
                    }
                }
            }
        }

        /// <summary>
        /// runs work for a command on the thread pool once the command's earlier work is done
        /// </summary>
        /// <param name="command"></param>
        /// <param name="work"></param>
        private void Dispatch(ClientCommand command, Action work)
        {
            _work.TryGetValue(command.Id, out var previous);
            _work[command.Id] = (previous ?? Task.CompletedTask).ContinueWith(done =>
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Could not handle server message");
                }
            }, TaskScheduler.Default);
        }

        #region members
        /// <summary>
        /// Values reach the commands as the server wrote them: date-like strings stay strings.
        /// </summary>
        private static readonly JsonSerializerSettings _readSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
        private readonly DealerSocket _socket;
        private readonly Thread _loop;
        private volatile bool _running = true;
        private readonly object _commandLock = new object();
        private readonly ConcurrentDictionary<int, ClientCommand> _commands = new ConcurrentDictionary<int, ClientCommand>();
        private readonly Dictionary<int, Task> _work = new Dictionary<int, Task>();
        private readonly ConcurrentQueue<string> _outgoing = new ConcurrentQueue<string>();
        private readonly Logger _logger = ZSDKClientSession.GetInstance().GetLogger();
        #endregion
    }
}
