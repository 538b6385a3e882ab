using NLog;

namespace ZalmeRix.Control
{
    /// <summary>
    /// Process-wide session of the ZSDK client; holds the logger the library writes to.
    /// </summary>
    public class ZSDKClientSession
    {
        private static readonly ZSDKClientSession _instance = new ZSDKClientSession();
        private readonly Logger _logger = LogManager.GetLogger("ZSDKClient");

        private ZSDKClientSession() { }

        /// <summary>
        /// singleton instance
        /// </summary>
        /// <returns></returns>
        public static ZSDKClientSession GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// the logger of the ZSDK client library
        /// </summary>
        /// <returns></returns>
        public Logger GetLogger()
        {
            return _logger;
        }
    }
}
