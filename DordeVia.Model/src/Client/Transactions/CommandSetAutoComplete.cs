using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Turns automatic completion on or off on the target reader.
    /// </summary>
    public class CommandSetAutoComplete : ClientCommandTargeted
    {
        public CommandSetAutoComplete() : base() { }

        public CommandSetAutoComplete(
            Func<string> getTargetAction,
            bool autoComplete,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ZalmeRix.Model.Server.ResponseStatus> commandFinishedAction = null) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // The member name autoComplete is sent as the JSON field name under "Data". Renaming
            // it changes what is sent.
            dynamic jobj = new JObject();
            jobj.autoComplete = autoComplete;
            _attachedContent.Add("Data", jobj);
        }
    }

}
