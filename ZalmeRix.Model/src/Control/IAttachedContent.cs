using System.Collections.Generic;

namespace ZalmeRix.Control
{
    /// <summary>
    /// Content that a message carries beside its own properties; the connector merges it at the
    /// top level of the JSON it sends.
    /// </summary>
    public interface IAttachedContent
    {
        /// <summary>
        /// the content by its JSON key, such as "Data" or "CommandTarget"
        /// </summary>
        /// <returns></returns>
        Dictionary<string, object> GetAttachedContent();
    }
}
