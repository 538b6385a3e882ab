namespace ZalmeRix.Model.Server
{
    /// <summary>
    /// Marker for the typed payload of a <see cref="ServerResponse"/>, as a command's GetResponse
    /// builds it.
    /// </summary>
    public interface IServerResponseData
    {
    }
}
