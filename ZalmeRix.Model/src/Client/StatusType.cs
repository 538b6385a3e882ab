namespace ZalmeRix.Model.Client
{
    /// <summary>
    /// The status the client reports in a <see cref="ClientResponse"/> to a server command.
    /// </summary>
    public enum StatusType
    {
        Unsupported
    }
}
