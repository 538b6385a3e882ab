// Stand-in for the ZSDK device server (not the real server). It speaks the client library's wire
// format: one JSON message a command in, one JSON ServerResponse a reply out, over a ZeroMQ
// router socket, and answers each command from simulated terminals.
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace ZSDKServer
{
    /// <summary>
    /// One command as it arrived: who sent it, its id and name, its target terminal and its Data.
    /// </summary>
    public class Request
    {
        public byte[] Client;
        public int Id;
        public string Name;
        public JToken Data;
        public SimulatedTerminal Terminal;
    }

    public partial class StandInServer : IDisposable
    {
        /// <summary>
        /// How long a simulated terminal takes to read a card.
        /// </summary>
        public static TimeSpan CardReadTime = TimeSpan.FromMilliseconds(300);

        private readonly RouterSocket _socket = new RouterSocket();
        private readonly Thread _loop;
        private volatile bool _running = true;
        private readonly ConcurrentQueue<NetMQMessage> _outgoing = new ConcurrentQueue<NetMQMessage>();
        private readonly Dictionary<string, SimulatedTerminal> _terminals = new Dictionary<string, SimulatedTerminal>();
        private readonly List<Request> _hotPlugListeners = new List<Request>();
        private readonly ConcurrentDictionary<string, (Request request, CancellationTokenSource cancel)> _runningCommands = new ConcurrentDictionary<string, (Request, CancellationTokenSource)>();
        private readonly Dictionary<string, Func<Request, bool>> _handlers;
        private readonly DateTime _startTime = DateTime.UtcNow;
        private int _terminalsAdded;

        public StandInServer(string address)
        {
            AddTerminal("NEO2-0001");
            AddTerminal("NEO2-0002");
            _handlers = new Dictionary<string, Func<Request, bool>>
            {
                ["ClientLogin"] = r => Ok(r, new JObject { ["ApplicationUniqueId"] = Guid.NewGuid().ToString() }),
                ["ServerInformation"] = r => Ok(r, ServerInformation()),
                ["EnumerateDevices"] = r => Ok(r, new JObject { ["Devices"] = new JArray(DeviceIds) }),
                ["ReceiveDevicesHotPlugEvent"] = r => { lock (_hotPlugListeners) _hotPlugListeners.Add(r); Track(r); return true; },
                ["CancelCommand"] = CancelCommand,
                ["GetDeviceSerialNumber"] = r => Ok(r, r.Terminal.SerialNumber),
                ["GetDeviceFirmwareVersion"] = r => Ok(r, r.Terminal.FirmwareVersion),
                ["GetDeviceRT1050FirmwareVersion"] = r => Ok(r, r.Terminal.RT1050FirmwareVersion),
                ["GetDeviceModuleVersions"] = r => Ok(r, r.Terminal.ModuleVersions),
                ["GetBootLoaderVersion"] = r => Ok(r, r.Terminal.BootLoaderVersion),
                ["GetHardwareInformation"] = r => Ok(r, r.Terminal.HardwareInformation),
                ["GetEthernetMacAddress"] = r => Ok(r, r.Terminal.MacAddress),
                ["GetDeviceTime"] = r => Ok(r, SimulatedTerminal.BcdTime(DateTime.UtcNow)),
                ["Get24HRSelfCheckTime"] = r => Ok(r, new JObject { ["Hours"] = r.Terminal.SelfCheckHours, ["Minutes"] = r.Terminal.SelfCheckMinutes }),
                ["PkiRKI"] = r => Ok(r, null),
                ["StartTransaction"] = r => ReadCard(r, () => r.Terminal.Transaction(r.Data)),
                ["StartEMVTransaction"] = r => ReadCard(r, () => r.Terminal.Transaction(r.Data)),
                ["StartTransactionMSR"] = r => ReadCard(r, () => r.Terminal.Swipe()),
                ["AuthenticateTransaction"] = r => Ok(r, r.Terminal.Authenticate()),
                ["CompleteTransaction"] = r => Ok(r, r.Terminal.Complete((bool)r.Data["WentOnline"], r.Data["AuthCode"].Select(b => (byte)(int)b).ToArray())),
                ["CancelTransaction"] = CancelTransaction,
                ["DisplayOnlineAuth"] = r => Ok(r, (long)r.Data["StatusCode"]),
                ["RetrieveTransactionResult"] = r => Ok(r, r.Terminal.TransactionResult(Convert.FromBase64String((string)r.Data["tags"]))),
                ["GetAutoAuthenticate"] = r => Ok(r, r.Terminal.AutoAuthenticate),
                ["SetAutoAuthenticate"] = r => Ok(r, r.Terminal.AutoAuthenticate = (bool)r.Data["autoAuthenticate"]),
                ["GetAutoComplete"] = r => Ok(r, r.Terminal.AutoComplete),
                ["SetAutoComplete"] = r => Ok(r, r.Terminal.AutoComplete = (bool)r.Data["autoComplete"]),
                ["SetAllowFallback"] = r => Ok(r, r.Terminal.AllowFallback = (bool)r.Data["allowFallback"]),
                ["MiscSendDataCommandNEO"] = r => Ok(r, SimulatedTerminal.MiscCommand((int)r.Data["Cmd"], (int)r.Data["SubCmd"], r.Data["Data"].Select(b => (int)b).ToArray())),
                ["CallServiceFunction"] = CallServiceFunction,
            };
            _socket.Bind(address);
            _loop = new Thread(Run) { IsBackground = true, Name = "StandInServer" };
            _loop.Start();
        }

        public List<string> DeviceIds
        {
            get { lock (_terminals) return _terminals.Keys.ToList(); }
        }

        /// <summary>
        /// Console commands: "plug ID" adds a terminal, "unplug ID" removes it; each tells every
        /// hot-plug listener.
        /// </summary>
        public string HandleConsoleLine(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2 || (words[0] != "plug" && words[0] != "unplug"))
            {
                return "Usage: plug ID | unplug ID";
            }
            bool connected = words[0] == "plug";
            lock (_terminals)
            {
                if (connected == _terminals.ContainsKey(words[1]))
                {
                    return $"{words[1]} is already {(connected ? "plugged" : "unplugged")}";
                }
                if (connected) AddTerminal(words[1]); else _terminals.Remove(words[1]);
            }
            var hotPlug = new JObject { ["CurrentDeviceList"] = new JArray(DeviceIds), ["DeviceId"] = words[1], ["IsConnected"] = connected };
            lock (_hotPlugListeners)
            {
                foreach (var listener in _hotPlugListeners)
                {
                    Reply(listener, "Executing", hotPlug);
                }
            }
            return $"{words[0]} {words[1]}: devices {string.Join(", ", DeviceIds)}";
        }

        private void AddTerminal(string id)
        {
            _terminals[id] = new SimulatedTerminal(id, ++_terminalsAdded);
        }

        private JObject ServerInformation()
        {
            var version = typeof(StandInServer).Assembly.GetName().Version;
            return new JObject
            {
                ["ProtocolVersion"] = 1,
                ["ServerCurrentTime"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["ServerHardwareInfo"] = new JObject { ["Model"] = RuntimeInformation.ProcessArchitecture.ToString(), ["DeviceId"] = Environment.MachineName },
                ["ServerMode"] = "StandIn",
                ["ServerName"] = "ZSDK stand-in server",
                ["ServerOSInfo"] = new JObject { ["OSName"] = RuntimeInformation.OSDescription, ["OSVersion"] = Environment.OSVersion.VersionString, ["Architecture"] = RuntimeInformation.OSArchitecture.ToString() },
                ["ServerStartTime"] = _startTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["ServerVersion"] = version.ToString(),
                ["ServerVersionCode"] = version.Build * 100 + version.Revision,
            };
        }

        private void Run()
        {
            while (_running)
            {
                while (_outgoing.TryDequeue(out var outgoing))
                {
                    _socket.SendMultipartMessage(outgoing);
                }
                var message = new NetMQMessage();
                if (_socket.TryReceiveMultipartMessage(TimeSpan.FromMilliseconds(20), ref message) && message.FrameCount == 2)
                {
                    Handle(message[0].ToByteArray(), JObject.Parse(message[1].ConvertToString()));
                }
            }
            _socket.Dispose();
        }

        private void Handle(byte[] client, JObject json)
        {
            var request = new Request { Client = client, Id = (int)json["Id"], Name = (string)json["CommandName"], Data = json["Data"] };
            if (!_handlers.TryGetValue(request.Name ?? "", out var handler))
            {
                Reply(request, "Unsupported", null, 0x10001, $"Command {request.Name} is not supported");
                return;
            }
            string deviceId = (string)json["CommandTarget"]?["DeviceId"];
            if (deviceId != null)
            {
                lock (_terminals) _terminals.TryGetValue(deviceId, out request.Terminal);
                if (request.Terminal == null)
                {
                    Reply(request, "Failed", null, 0x10002, $"Unknown device {deviceId}");
                    return;
                }
            }
            try
            {
                handler(request);
            }
            catch (Exception e)
            {
                Reply(request, "Failed", null, 0x10003, e.Message);
            }
        }

        private bool Ok(Request request, JToken data)
        {
            Reply(request, "OK", data);
            return true;
        }

        private void Reply(Request request, string status, JToken data, int errorCode = 0, string errorMessage = null)
        {
            var response = new JObject
            {
                ["ResponseId"] = request.Id,
                ["Status"] = status,
                ["Error"] = errorMessage == null ? null : new JObject { ["ErrorCode"] = errorCode, ["ErrorMessage"] = errorMessage },
                ["Progress"] = null,
                ["Warnings"] = new JArray(),
                ["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["Data"] = data,
            };
            var message = new NetMQMessage();
            message.Append(request.Client);
            message.Append(response.ToString(Newtonsoft.Json.Formatting.None));
            _outgoing.Enqueue(message);
        }

        private static string Key(byte[] client, int id) => Convert.ToBase64String(client) + "/" + id;

        private CancellationTokenSource Track(Request request)
        {
            var cancel = new CancellationTokenSource();
            _runningCommands[Key(request.Client, request.Id)] = (request, cancel);
            return cancel;
        }

        /// <summary>
        /// The terminal answers after <see cref="CardReadTime"/>, unless the command is canceled
        /// first.
        /// </summary>
        private bool ReadCard(Request request, Func<JToken> read)
        {
            var cancel = Track(request);
            Task.Delay(CardReadTime, cancel.Token).ContinueWith(t =>
            {
                if (_runningCommands.TryRemove(Key(request.Client, request.Id), out _))
                {
                    Ok(request, read());
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
            return true;
        }

        private bool Cancel(string key)
        {
            if (!_runningCommands.TryRemove(key, out var running))
            {
                return false;
            }
            running.cancel.Cancel();
            lock (_hotPlugListeners) _hotPlugListeners.Remove(running.request);
            Reply(running.request, "Canceled", null);
            return true;
        }

        private bool CancelCommand(Request request)
        {
            int target = (int)request.Data["CancelCommandId"];
            if (Cancel(Key(request.Client, target)))
            {
                return Ok(request, null);
            }
            Reply(request, "Failed", null, 0x10004, $"No running command {target}");
            return false;
        }

        /// <summary>
        /// Ends the card read running on the terminal, if any.
        /// </summary>
        private bool CancelTransaction(Request request)
        {
            foreach (var running in _runningCommands.Where(c => c.Value.request.Terminal == request.Terminal).ToList())
            {
                Cancel(running.Key);
            }
            return Ok(request, null);
        }

        public void Dispose()
        {
            _running = false;
            _loop.Join();
        }
    }
}
