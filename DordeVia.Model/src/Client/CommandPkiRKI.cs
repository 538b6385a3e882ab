using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using System;

namespace DordeVia.Model.Client
{
    public class CommandPkiRKI : ClientCommandTargeted
    {
        public CommandPkiRKI() : base()
        {
        }

        /// <summary>
        /// Key injection can take far longer than an ordinary command, so this constructor widens
        /// the timeout to three minutes. The parameterless constructor keeps the base default.
        /// </summary>
        public CommandPkiRKI(Func<string> getTargetAction, 
                             Func<string> getTargetIdentifierAction = null, 
                             EventHandler receiveResponseAction = null, 
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            _timeout = new TimeSpan(0, 3, 0); // 3 minutes
        }
    }
}
