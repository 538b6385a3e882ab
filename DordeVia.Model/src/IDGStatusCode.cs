namespace DordeVia.Model
{
    /// <summary>
    /// Status byte of a terminal's IDG protocol reply.
    /// </summary>
    public enum IDGStatusCode : byte
    {
    }
}
