using ZalmeRix.Control;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZalmeRix.Model.Client
{
    /// <summary>
    /// Base class for a response from ZSDK client to the ZSDK server
    /// </summary>
    public class ClientResponse
    {
        public List<object> Warnings = new List<object>();
        /// <summary>
        /// constructor that builds a ClientResponse given a handle to the ZSDK server
        /// </summary>
        /// <param name="handleConnector"></param>
        public ClientResponse(ZSDKServerConnector handleConnector)
        {
            _handleConnector = handleConnector;
        }

        /// <summary>
        /// the serial number that matches the response of the command. It is unique identifier that 
        /// associates ClientCommand and an subsequent <see cref="ServerResponse"/>
        /// </summary>
        public int ServerResponseId { get; set; }
        /// <summary>
        /// the response timestamp in UTC format in one of the following form:
        /// YYYY-MM-DDTHH:mm:ss.ssZ or YYYY-MM-DDTHH:mm:ss.ss+/-HH:mm
        /// </summary>
        public string Timestamp => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// The status is serialised as the enum name; the StatusType field itself is hidden from
        /// JSON.
        /// </summary>
        public string Status => StatusType.ToString();

        [JsonIgnore]
        public StatusType StatusType { get; set; }
        /// <summary>
        /// send to ZSDK server
        /// </summary>
        public void Send()
        {
            // This sends with the connector given at construction; a null connector throws here.
            _handleConnector.SendMessage(this);
        }

        #region Members
        ZSDKServerConnector _handleConnector;
        #endregion
    }
}
