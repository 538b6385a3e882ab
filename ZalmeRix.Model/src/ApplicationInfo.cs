using System;
using System.Diagnostics;

namespace ZalmeRix.Model
{
    /// <summary>
    /// the class is used to inform the ZSDK library about relevant parameters of the concierge package
    /// </summary>
    public abstract class ApplicationInfo
    {
        /// <summary>
        /// singleton instance
        /// </summary>
        private static ApplicationInfo _instance;
        /// <summary>
        /// singleton instance
        /// </summary>
        public static ApplicationInfo Instance
        {
            // Null until a subclass assigns it through the protected setter; callers such as
            // LoginData treat null as "no application info" and fall back to the entry assembly.
            get { return _instance; } 
            protected set { _instance = value; } 
        }

        /// <summary>
        /// the OS PID of the concierge run-time process, taken from the current process on first access.
        /// </summary>
        public uint ProcessId
        {
            // uint.MaxValue marks "not yet read", so the PID is fetched once on first access and
            // cached. A real PID equal to uint.MaxValue would be fetched again on every access.
            get { return _processId == uint.MaxValue ? _processId = (uint)Process.GetCurrentProcess().Id : _processId; }
        }

        /// <summary>
        /// the package name of the concierge client, used for connection authentication
        /// </summary>
        public string ConciergePackageName
        {
            get { return _conciergePackageName; }
        }
        
        /// <summary>
        /// the version of the concierge client, used for connection authentication
        /// </summary>
        public string Version
        {
            get { return _version; }
        }

        /// <summary>
        /// the version of the concierge client, used for connection authentication
        /// </summary>
        public ulong VersionCode 
        { 
            get { return _versionCode; }
        }

        /// <summary>
        /// the application name of the concierge client if exist, used for connection authentication
        /// </summary>
        public string ApplicationName
        {
            get { return _applicationName; }
        }

        #region members
        /// <summary>
        /// The sentinel uint.MaxValue is what makes ProcessId lazy; any other start value would be
        /// returned as the PID.
        /// </summary>
        private uint _processId = uint.MaxValue;
        /// <summary>
        /// These fields are left for subclasses to fill; the getters above return null until a
        /// subclass sets them.
        /// </summary>
        protected string _conciergePackageName;
        protected string _version;
        protected ulong _versionCode;
        protected string _applicationName;
        #endregion
    }
}
