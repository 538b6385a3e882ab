using System;
using System.Diagnostics;
using NLog;
using System.Linq;
using System.Reflection;

namespace DordeVia.Model
{
    /// <summary>
    /// The process id and logger are created on first read and then cached.
    /// </summary>
    public abstract class ZSDKClientApplicationInfo
    {
        private uint? _processId;
        private Logger _applicationLogger;
        private string _applicationName;
        private string _applicationVersion;
        private ulong _applicationVersionCode;
        private string _logtarget;

        public uint ProcessId
        {
            get
            {
                if (!_processId.HasValue)
                {
                    _processId = (uint)Process.GetCurrentProcess().Id;
                }
                return _processId.Value;
            }
        }

        /// <summary>
        /// If LogTarget is still null when this is first read, that null is passed to
        /// LogManager.GetLogger.
        /// </summary>
        public Logger ApplicationLogger
        {
            get
            {
                if (_applicationLogger == null)
                {
                    _applicationLogger = LogManager.GetLogger(LogTarget);
                }

                return _applicationLogger;
            }
        }

        public ZSDKClientApplicationInfo(Type callType)
        {
            // Throws NullReferenceException when the calling assembly has no informational-version
            // attribute.
            _applicationVersion = callType.GetTypeInfo().Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;

            var versionArr = callType.GetTypeInfo().Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version.Split('.').Select(s => Convert.ToUInt32(s)).ToArray();
            _applicationVersionCode = versionArr[2] * 100 + versionArr[3];
        }

        public string ApplicationName
        {
            get
            {
                return _applicationName;
            }
        }

        public string ApplicationVersion
        {
            get
            {
                return _applicationVersion;
            }
        }

        public ulong ApplicationVersinoCode
        {
            get
            {
                return _applicationVersionCode;
            }
        }

        public string LogTarget
        {
            get
            {
                return _logtarget;
            }
        }
    }
}
