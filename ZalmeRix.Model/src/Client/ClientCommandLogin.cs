using ZalmeRix.Control;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Reflection;

namespace ZalmeRix.Model.Client
{
    /// <summary>
    /// class that implements the login handshake upon connection to the ZSDK server
    /// </summary>
    public class CommandClientLogin : ClientCommand
    {
        private Action<string> _receiveApplicationUniqueIDHandler;
        private LoginData _data;

        public CommandClientLogin(EventHandler receiveResponseEventAction = null) : base(receiveResponseEventAction)
        {
            _data = new LoginData();
            // The LoginData is built at construction, so a missing entry assembly or a malformed
            // version throws from this constructor.
            _attachedContent.Add("Data", _data);
        }
        public override IServerResponseData GetResponse(object response)
        {
            var responseObject = response as JObject;
            IServerResponseData loginResponseData = null;
            if (responseObject != null)
            {
                // Payloads that are not JObject, such as strings or arrays, give a null payload
                // instead of throwing.
                loginResponseData = responseObject.ToObject<LoginResponseData>();
            }
            return loginResponseData;
        }

        [JsonIgnore]
        public LoginResponseData CurrentResponsePayload
        {
            get
            {
                // Throws NullReferenceException if no response has been received yet.
                return CurrentResponse.Payload as LoginResponseData;
            }
        }
    }

    /// <summary>
    /// class that describes the client login data of the login handshake
    /// </summary>
    public class LoginData
    {
        /// <summary>
        /// builds the login data from the application info, or from the entry assembly if no application info is set
        /// </summary>
        /// <param name="extra"></param>
        /// <param name="loginId"></param>
        /// <param name="protocalVersion"></param>
        /// <exception cref="Exception"></exception>
        public LoginData(string extra = "", string loginId = "", int protocalVersion = 1)
        {
            var applicationInfo = ApplicationInfo.Instance;
            if (applicationInfo == null)
            {
                var assembly = Assembly.GetEntryAssembly();
                if (assembly == null)
                {
                    // There is no entry assembly when the library is hosted from unmanaged code,
                    // and there is then no name to log in with.
                    throw new Exception("Client login is failed.");
                }
                ApplicationName = assembly.GetName().Name;
                ApplicationVersion = assembly.GetName().Version.ToString();
            }
            else
            {
                ApplicationName = applicationInfo.ApplicationName;
                ApplicationVersion = applicationInfo.Version;
            }
            // A missing build or revision number counts as 0. Non-numeric parts make ConvertToUInt32
            // throw, and a null Version from ApplicationInfo throws at Split.
            uint[] versionComponents = Array.ConvertAll(ApplicationVersion.Split('.'), s => Convert.ToUInt32(s));
            var buildVersion = versionComponents.Length > 2 ? versionComponents[2] : 0;
            var revisionVersion = versionComponents.Length > 3 ? versionComponents[3] : 0;
            ApplicationVersionCode = 0 + 100 * buildVersion + revisionVersion;

            Extra = extra;
            LoginId = loginId;
            ProtocolVersion = protocalVersion;
        }

        /// <summary>
        /// concrete application name the ZSDK client is associated with
        /// </summary>
        public string ApplicationName { get; private set; }

        /// <summary>
        /// concrete application version the ZSDK client is associated with
        /// </summary>
        public string ApplicationVersion { get; private set; }

        /// <summary>
        /// concrete application version code the ZSDK client is associated with,
        /// the format of the version of the concierge client: MAJOR.MINOR.BUILD.REVISION
        /// can only contains a number from 0-255 inclusively, any missing number means 0.
        /// </summary>
        public uint ApplicationVersionCode { get; private set; }

        /// <summary>
        /// extra free form data from client to ZSDK server, the extra data will be saved
        /// on the server side session for the given login session.
        /// </summary>
        public string Extra { get; private set; }

        /// <summary>
        /// the login id to identify if there is a login session existing on the server. This 
        /// field will be used to distinguish which application will be handled if more than 
        /// one application is allowed to run at a time.
        /// </summary>
        public string LoginId { get; private set; }

        /// <summary>
        /// protocol version number, not in use in current version, put any number here.
        /// </summary>
        public int ProtocolVersion { get; private set; }
    }

    /// <summary>
    /// server response of the login response
    /// </summary>
    public class LoginResponseData : IServerResponseData
    {
        /// <summary>
        /// server provided unqiue application id for client identification
        /// </summary>
        public string ApplicationUniqueId { get; set; }
    }
}
