using ZalmeRix.Model;
using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using System;

namespace DordeVia.Model.Client
{
    public abstract class ClientCommandTargeted : ClientCommand
    {
        /// <summary>
        /// Used only for parameterless construction: no target is attached, and this path does not
        /// add "CommandTarget".
        /// </summary>
        public ClientCommandTargeted() : base(null, null) { }

        public ClientCommandTargeted(Func<string> getTargetAction,
            Func<string> getTargetIdentifierAction = null,
            EventHandler receiveResponseEventAction = null,
            EventHandler<ResponseStatus> commandFinishedAction = null
        ) : base(receiveResponseEventAction, commandFinishedAction)
        {
            // The identifier is read once at construction, so a serial number that arrives later
            // does not change it.
            if (getTargetIdentifierAction != null)
            {
                _callerIdentifier = getTargetIdentifierAction();
            }

            // getTargetAction is called without a null check, so it is required; Add throws if
            // "CommandTarget" is already present.
            _attachedContent.Add(
                "CommandTarget",
                new CommandTarget() { DeviceId = getTargetAction() }
            );
        }

        public class CommandTarget
        {
            public String DeviceId { get; set; }
        }
    }
}
