using System.Collections.Generic;

namespace DordeVia.Model.Client
{
    public class MiscSendCommandData
    {
        /// <summary>
        /// Preset command bytes per MiscCommand. Entries with the same Cmd and SubCmd differ only
        /// in their data byte, for example start versus stop of the secure task (0x00 and 0x01).
        /// </summary>
        private static Dictionary<MiscCommand, MiscSendCommandData> _commandData = new Dictionary<MiscCommand, MiscSendCommandData>()
        {
            {MiscCommand.SMFGMasterResetIDG, new MiscSendCommandData(0x91, 0x00, null) },
            {MiscCommand.SMFGStartSecureTask, new MiscSendCommandData(0x12, 0x00, new int[]{ }) },
            {MiscCommand.UMFGStartSecureTask, new MiscSendCommandData(0x90, 0x07, new int[]{ 0x00 })},
            {MiscCommand.UMFGStopSecureTask, new MiscSendCommandData(0x90, 0x07, new int[]{ 0x01 })},
            {MiscCommand.UMFGUnlockK81Chip, new MiscSendCommandData(0x90, 0x1B, new int[]{ }) },
            {MiscCommand.UMFGGetK81ChipSecurityLevel, new MiscSendCommandData(0x90, 0x1D, new int[]{ })},
            {MiscCommand.NEOIIStartTransaction, new MiscSendCommandData(0x02, 0x40, null )},
            };

        /// <summary>
        /// Copies the preset so callers may change Data and TimeOutMilliSeconds freely. The copy
        /// always gets the default 3000 ms timeout.
        /// </summary>
        public static MiscSendCommandData GetCommandData(MiscCommand commandType)
        {
            MiscSendCommandData commandData = _commandData[commandType];
            return new MiscSendCommandData(commandData.Cmd, commandData.SubCmd, commandData.Data);
        }

        /// <summary>
        /// A negative timeoutMS wraps to a very large ulong through the unchecked cast, for example
        /// -1 becomes 18446744073709551615.
        /// </summary>
        public MiscSendCommandData(int cmd, int subCmd, int[] data = null, int timeoutMS = 3000)
        {
            Cmd = cmd;
            SubCmd = subCmd;
            if (data == null)
            {
                Data = new int[]{ };
            }
            else
            {
                Data = data;
            }
            TimeOutMilliSeconds = (ulong)timeoutMS;
        }


        public int Cmd { get; private set; }

        public int SubCmd { get; private set; }

        public int[] Data { get; set; }

        public ulong TimeOutMilliSeconds { get; set; }

    }

}
