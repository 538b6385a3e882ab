namespace ZalmeRix.Model.Server
{
    /// <summary>
    /// The status of a command, as the ZSDK server reports it by name in a
    /// <see cref="ServerResponse"/> and as the client sets it while it sends and waits.
    /// </summary>
    public enum ResponseStatus
    {
        Pending,
        Sent,
        Executing,
        OK,
        SUCCESS,
        Failed,
        Unsupported,
        Timeout,
        Canceled,
        Unknown
    }
}
