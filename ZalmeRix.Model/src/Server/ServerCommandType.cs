namespace ZalmeRix.Model.Server
{
    /// <summary>
    /// The commands the ZSDK server may send to the client, by <see cref="ServerCommand.ServerCommandName"/>.
    /// </summary>
    public enum ServerCommandType
    {
        UnknownCommand
    }
}
