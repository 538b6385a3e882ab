using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Sets whether the reader may fall back to another card interface.
    /// </summary>
    public class CommandSetAllowFallback : ClientCommandTargeted
    {
        public CommandSetAllowFallback() : base() { }

        public CommandSetAllowFallback(
            Func<string> getTargetAction,
            bool allowFallback,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ZalmeRix.Model.Server.ResponseStatus> commandFinishedAction = null) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // Built through dynamic, so the member name allowFallback becomes the JSON field name
            // under "Data". Renaming it changes what is sent.
            dynamic jobj = new JObject();
            jobj.allowFallback = allowFallback;
            _attachedContent.Add("Data", jobj);
        }
    }
}
