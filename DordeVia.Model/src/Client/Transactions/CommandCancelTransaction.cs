using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using System;

namespace DordeVia.Model.Client.Transactions
{
    /// <summary>
    /// Cancels the current transaction on the target terminal.
    /// </summary>
    public class CommandCancelTransaction : ClientCommandTargeted
    {
        public CommandCancelTransaction() : base()
        {
        }

        /// <summary>
        /// Constructor of CommandCancelTransaction
        /// Constructs a Transaction Workflow command to send to specified terminal
        /// </summary>
        /// <param name="getTargetAction">Delegate return transaction target</param>
        /// <param name="getTargetIdentifierAction">Delegate return transaction target identifier</param>
        /// <param name="receiveResponseAction">Response Event Handler</param>
        /// <param name="commandFinishedAction">Commmand Finish Event Handler</param>
        public CommandCancelTransaction(Func<string> getTargetAction,
                             bool resetTransaction = true,
                             Func<string> getTargetIdentifierAction = null,
                             EventHandler receiveResponseAction = null,
                             EventHandler<ResponseStatus> commandFinishedAction = null)
             : base(getTargetAction, getTargetIdentifierAction, receiveResponseAction, commandFinishedAction)
        {
            _timeout = new TimeSpan(0, 0, 10);

            // The server receives the flag as the integer 1 or 0, not as a JSON boolean. The
            // default true sends 0x01, the reset variant.
            if (resetTransaction)
            {
                _attachedContent.Add("Data", 0x01);
            }
            else
            {
                _attachedContent.Add("Data", 0x00);
            }
        }
    }
}
