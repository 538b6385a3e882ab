using System;
using ZalmeRix.Model.Server;
using ZalmeRix.Model.Client;

namespace DordeVia.Model
{
    public class ZSDKNoimplementationException : Exception
    {
        public ZSDKNoimplementationException(string message):base(message)
        { }
    }
    /// <summary>
    /// Raised by synchronous sends when the server response status is not OK.
    /// </summary>
    public class ZSDKProcessException : Exception
    {
        public ServerResponse Response { get; private set; }

        /// <summary>
        /// No message is passed to the base class, so details are found only in Response.
        /// </summary>
        public ZSDKProcessException(ServerResponse response)
        {
            Response = response;
        }
    }
}
