using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Turns automatic authentication on or off on the target reader.
    /// </summary>
    public class CommandSetAutoAuthenticate : ClientCommandTargeted
    {
        public CommandSetAutoAuthenticate() : base() { }

        public CommandSetAutoAuthenticate(
            Func<string> getTargetAction,
            bool autoAuthenticate,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseAction = null,
            EventHandler<ZalmeRix.Model.Server.ResponseStatus> commandFinishedAction = null) : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // The member name autoAuthenticate is sent as the JSON field name under "Data".
            // Renaming it changes what is sent.
            dynamic jobj = new JObject();
            jobj.autoAuthenticate = autoAuthenticate;
            _attachedContent.Add("Data", jobj);
        }
    }

}
