using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace DordeVia.Model.Client
{
    /// <summary>
    /// Command that sends a raw command/sub-command pair with an optional int payload to the target
    /// device; the payload travels under the "Data" key of the attached content.
    /// </summary>
    public class CommandMiscSendDataCommandNEO : ClientCommandTargeted
    {
        MiscSendCommandData commandArgument;

        public CommandMiscSendDataCommandNEO(Func<string> getTargetAction,
                                    int cmd,
                                    int subCmd,
                                    int[] data = null,
                                    int TimeoutMS = 3000,
                                    Func<string> getTargetIdentifierAction = null,
                                    EventHandler receiveResponseEventAction = null,
                                    EventHandler<ResponseStatus> commandFinishedAction = null)
            : base(getTargetAction, getTargetIdentifierAction, receiveResponseEventAction, commandFinishedAction)
        {
            // MiscSendCommandData turns a null data array into an empty one, so the serialized
            // payload never carries a null Data field from this constructor.
            commandArgument = new MiscSendCommandData(cmd, subCmd, data, TimeoutMS);
            _attachedContent.Add("Data", commandArgument);
        }

        /// <summary>
        /// Consctructs the MiscSendData command with a MiscCommand type
        /// The command data will be looked in internal dictionary. If data is passed with the function call, or the original command data is NULL, the data and timeout will be overriden;
        /// </summary>
        /// <param name="getTargetAction">Delegate return transaction target</param>
        /// <param name="command">The misc command. <see cref="MiscCommand"/></param>
        /// <param name="data">This array is optional, since the command might not have the data argument.</param>
        /// <param name="getTargetIdentifierAction">Delegate return transaction target identifier</param>
        /// <param name="receiveResponseEventAction">Response Event Handler</param>
        /// <param name="commandFinishedAction">Commmand Finish Event Handler</param>
        public CommandMiscSendDataCommandNEO(Func<string> getTargetAction,
                                 MiscCommand command,
                                 int[] data = null,
                                 int TimeoutMS = 3000,
                                 Func<string> getTargetIdentifierAction = null,
                                 EventHandler receiveResponseEventAction = null,
                                 EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseEventAction, commandFinishedAction)
        {
            // GetCommandData returns a fresh copy, so the assignments below never change the
            // shared table entry. An unknown MiscCommand throws KeyNotFoundException here.
            commandArgument = MiscSendCommandData.GetCommandData(command);
            // The preset timeout is kept only when no data is passed and the preset has data.
            // Passing data, even an empty array, replaces both the data and the timeout. Since the
            // constructor never stores null, the second test is false for every table entry.
            if (data != null || commandArgument.Data == null)
            {
                commandArgument.TimeOutMilliSeconds = (ulong)TimeoutMS;
                // A null data argument reaching this line is stored as null, unlike the other
                // constructor.
                commandArgument.Data = data;
            }
            _attachedContent.Add("Data", commandArgument);
        }

        /// <summary>
        /// The raw response is normalized through JObject so any object shape maps onto the frame
        /// list by property name. Null input gives a null result.
        /// </summary>
        public override IServerResponseData GetResponse(object response)
        {
            IServerResponseData returnResponse = null;
            if (response != null)
            {
                returnResponse = JObject.FromObject(response).ToObject<MiscSendDataCommandNeoResponseData>();
            }

            return returnResponse;
        }

        [JsonIgnore]
        public MiscSendDataCommandNeoResponseData CurrentResponsePayload
        {
            get
            {
                // Returns null when the current payload is of another type; throws if
                // CurrentResponse itself is null.
                return CurrentResponse.Payload as MiscSendDataCommandNeoResponseData;
            }
        }

        /// <summary>
        /// One entry per frame the device returned, each with its own status code.
        /// </summary>
        public class MiscSendDataCommandNeoResponseData : IServerResponseData
        {
            public List<ResponseFrame> ResponseFrames { get; set; }
        }

        public class ResponseFrame
        {
            public int StatusCode { get; set; }
            public List<int> Data { get; set; }
        }
    }
}
