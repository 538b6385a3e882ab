using DordeVia.Model.Client;
using ZalmeRix.Model.Client;
using ZalmeRix.Model.Server;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// Response payload types below map JSON fields by property name, so renaming a property breaks
/// deserialization.
/// </summary>
public class CommandRegisterPAEClientApplicationData : IServerResponseData
{
    public string ApplicationId { get; set; }
}

public class CommandPAEGetTerminalInfoData : IServerResponseData
{
    public bool IsRegistered { set; get; }
    public string PAE_Version { set; get; }
    public string AppLoader_Version { set; get; }
    public string FW_Version { set; get; }
    public string K81_FW_Version { set; get; }
    public string RT1050_FW_Version { set; get; }
    public string HW_Version { set; get; }
    public string SerialNum { set; get; }
    public string CompanyID { set; get; }
    public string ApplicationID { set; get; }
    public string SDK_Version { set; get; }
    public string GatewayName { set; get; }
}

/// <summary>
/// The nullable members let a field that is missing from the response be told apart from false or
/// zero.
/// </summary>
public class CommandPAEGetCurrentConfigData : IServerResponseData
{
    public uint? paeRespCode { set; get; }
    public PAEConfig paeConfig { set; get; }
    /// <summary>
    /// The property names follow the terminal's configuration keys, including their underscores.
    /// </summary>
    public class PAEConfig
    {
        public bool? EMV_Disabled { set; get; }
        public bool? NFC_Disabled { set; get; }
        public bool? SF_Disabled { set; get; }
        public bool? MSR_Disabled { set; get; }
        public int? SF_MaxAmt { set; get; }
        public int? SF_MaxTime { set; get; }
        public string ITSCO_Core_URL { set; get; }
        public string ITSCO_Transaction_URL { set; get; }
        public int? CardCaptureTimeout { set; get; }
        public int? ITSCO_Req_Timeout { set; get; }
        public int? Payment_Req_Timeout { set; get; }
        public int? Checkin_Delay { set; get; }
        public bool? ADFLogging { set; get; }
        public bool? NotAccepted_Enabled { set; get; }
        public bool? DisplaySystemScreen_Disabled { set; get; }
        public int? POS_ActiveAck { set; get; }
        public int? POS_ActiveAck_Repeat { set; get; }
        public bool? FullEMVMode_Enabled { set; get; }

        public bool? EMV_FallbackAllowed { set; get; }
    }
}

/// <summary>
/// The counts are sent next to the lists and are not derived from them.
/// </summary>
public class CommandPAEGetOfflineTransactionsData : IServerResponseData
{
    public int? OfflineTxnsStored { set; get; }
    public int? Total { set; get; }
    public int? EMVPaymentCount { set; get; }
    public int? MSRPaymentCount { set; get; }
    public List<string> EMVPayments { set; get; }
    public List<string> MSRPayments { set; get; }
}

public class CommandPAESetConfigurationData : IServerResponseData
{
    public bool Ok { set; get; }
}

public class CommandPAEGetCurrentStatusData : IServerResponseData
{
    public bool Started { set; get; }
    public bool Registered { set; get; }
    public bool Connected { set; get; }
    public bool Encryption { set; get; }
    public bool CardInReader { set; get; }
    public bool InPayment { set; get; }
    public bool OfflineRecovery { set; get; }
}
