using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Starts a card swipe transaction. The reply is read as StartTransactionResponseData.
    /// </summary>
    public class CommandStartTransactionMSR : ClientCommandTargeted
    {
        public CommandStartTransactionMSR() : base() { }

        public CommandStartTransactionMSR(
            Func<string> getTargetAction,
            int timeout = 30,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ZalmeRix.Model.Server.ResponseStatus> commandFinishedAction = null) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // Client wait is the swipe timeout plus three seconds. The default of 30 gives 33
            // seconds.
            _timeout = new TimeSpan(0, 0, timeout + 3);
            // Only the bare timeout number is sent as Data, not an object.
            _attachedContent.Add("Data", timeout);
        }
    
    public override ZalmeRix.Model.Server.IServerResponseData GetResponse(object response)
    {
        ZalmeRix.Model.Server.IServerResponseData ret = null;
        if (response != null)
            ret = JObject.FromObject(response).ToObject<StartTransactionResponseData>();
        return ret;
    }

    [JsonIgnore]
    public StartTransactionResponseData CurrentResponsePayload
    {
        get { return CurrentResponse.Payload as StartTransactionResponseData; }
    }
}
}
