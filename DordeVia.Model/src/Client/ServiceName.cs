namespace DordeVia.Model.Client
{
    /// <summary>
    /// The service a <see cref="CommandCallServiceFunction"/> calls, sent by name.
    /// </summary>
    public enum ServiceName
    {
        PAEService,
        PAE,
        PEA,
        IDTECHCLIENT_PAE,
        PAE_UpdateConfiguration,
        PAEGetCurrentStatus,
        PAEGetLastTransactionResponse,
        PAEGetOfflineTransactions
    }

    /// <summary>
    /// Service versions of the service functions.
    /// </summary>
    public static class CommandCallServiceFunctionType
    {
        public const int EnumeratePAEDevices = 1;
    }
}
