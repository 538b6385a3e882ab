using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using System;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Placeholder command; only the parameterless constructor can be used.
    /// </summary>
    public class CommandGetAllowFallback : ClientCommandTargeted
    {
        public CommandGetAllowFallback() : base()
        {
        }

        public CommandGetAllowFallback(Func<string> getTargetAction,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            // Any call with a target throws ZSDKNoimplementationException, so no instance is
            // created this way.
            throw new ZSDKNoimplementationException("Did not implement");
        }

    }
}
