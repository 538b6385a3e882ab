using Newtonsoft.Json;
using System;

namespace ZalmeRix.Model.Server
{
    /// <summary>
    /// used as a wrapper of ZSDK server side commands
    /// </summary>
    public class ServerCommand
    {
        /// <summary>
        /// protocol defined numerical id for the command
        /// </summary>
        public int Id { get; set; }
                
        /// <summary>
        /// protocol defined name for the command
        /// </summary>
        public string ServerCommandName { get; set; }

        private ServerCommandType? _serverCommandType;
        /// <summary>
        /// the server command type
        /// </summary>
        public ServerCommandType ServerCommandType 
        { 
            get
            {
                // The parse runs once and the result is cached. Changing ServerCommandName after
                // the first read does not change the type returned.
                if (!_serverCommandType.HasValue)
                {
                    // Enum.TryParse is case-sensitive here and also accepts numeric strings, so a
                    // name such as "3" maps to that enum value even if it is not defined.
                    if (Enum.TryParse<ServerCommandType>(ServerCommandName, out ServerCommandType cmdType))
                    {
                        _serverCommandType = cmdType;
                    }
                    else
                    {
                        // Null, empty or unrecognised names all fall back to UnknownCommand
                        // instead of throwing.
                        _serverCommandType = ServerCommandType.UnknownCommand;
                    }
                }
                return _serverCommandType.Value; 
            } 
        }

        /// <summary>
        /// the timetamp of the command, format:
        /// YYYY-MM-DDTHH:mm:ss.ss+/-HH:mm
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// the payload of the server command, represent the command request
        /// </summary>
        public object Data { get; set; }
        
    }
}
