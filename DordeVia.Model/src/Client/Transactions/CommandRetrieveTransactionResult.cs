using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json.Linq;
using System;
namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Asks the reader for the result of a finished transaction, limited to the given tags.
    /// </summary>
    public class CommandRetrieveTransactionResult : ClientCommandTargeted
    {
        public CommandRetrieveTransactionResult() : base() { }
        public CommandRetrieveTransactionResult(Func<String> getTargetAction, byte[] tags,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ResponseStatus> commandFinishedAction = null) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // The reply wait is fixed at 30 seconds, whatever tags are requested.
            _timeout = new TimeSpan(0, 0, 30);
            dynamic jobj = new JObject();
            // Newtonsoft.Json writes a byte array held in a JObject as a base64 string.
            jobj.tags = tags;
            _attachedContent.Add("Data", jobj);
        }
    }
}
