namespace DordeVia.Model.Client
{
    /// <summary>
    /// Preset raw device commands; their bytes are in <see cref="MiscSendCommandData"/>.
    /// </summary>
    public enum MiscCommand
    {
        SMFGMasterResetIDG,
        SMFGStartSecureTask,
        UMFGStartSecureTask,
        UMFGStopSecureTask,
        UMFGUnlockK81Chip,
        UMFGGetK81ChipSecurityLevel,
        NEOIIStartTransaction
    }
}
