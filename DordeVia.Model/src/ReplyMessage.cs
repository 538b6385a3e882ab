namespace DordeVia.Model
{
    /// <summary>
    /// Base for reply payload types; it cannot be instantiated directly.
    /// </summary>
    public abstract class ReplyMessage
    {
        protected ReplyMessage() { }
    }
}
