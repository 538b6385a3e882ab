using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Command that reads the reader's auto-complete setting. The reply payload is exposed as
    /// ServerResponseDataBool.
    /// </summary>
    public class CommandGetAutoComplete : ClientCommandTargeted
    {
        public CommandGetAutoComplete() : base() { }

        public CommandGetAutoComplete(
            Func<string> getTargetAction,
            bool allowFallback,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ZalmeRix.Model.Server.ResponseStatus> commandFinishedAction = null) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // Built through dynamic, so the member name becomes the JSON field name under the
            // "Data" key.
            dynamic jobj = new JObject();
            jobj.allowFallback = allowFallback;
            _attachedContent.Add("Data", jobj);
        }

        [JsonIgnore]
        public ZalmeRix.Model.Server.ServerResponseDataBool CurrentResponsePayload
        {
            // Null when the stored payload is not a ServerResponseDataBool, because the as cast
            // yields null on a type mismatch.
            get { return CurrentResponse.Payload as ZalmeRix.Model.Server.ServerResponseDataBool; }
        }
    }

}
