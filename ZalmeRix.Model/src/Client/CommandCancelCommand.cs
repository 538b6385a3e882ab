using ZalmeRix.Control;

namespace ZalmeRix.Model.Client
{
	/// <summary>
	/// The server cancels by the target's Id, so pass the ClientCommand.Id of the command that was
	/// sent.
	/// </summary>
	public class CommandCancelCommand : ClientCommand
    {
        private class CommandCancelCommandData
        {
            /// <summary>
            /// command id to cancel
            /// </summary>
            public int CancelCommandId { get; set; }
        }

        /// <summary>
        /// constructor that builds a CommandCancelCommand given the command id to cancel
        /// </summary>
        /// <param name="cancelCommandId"></param>
        public CommandCancelCommand(int cancelCommandId) : base(null, null)
        {
            var data = new CommandCancelCommandData()
            {
                CancelCommandId = cancelCommandId
            };
            // Stored under "Data", the key the attached content uses for the request payload.
            _attachedContent.Add("Data", data);
        }
    }
}
