// Stand-in for the IDTechSDK reader library (not the real SDK): the enums and data types that
// ValreVik uses, with the members it reads.
using System;

namespace IDTechSDK
{
    public enum IDT_DEVICE_Types
    {
        IDT_DEVICE_NONE,
        IDT_Device_UniPayIII,
        IDT_DEVICE_BTMag,
        IDT_DEVICE_KioskIII,
        IDT_DEVICE_K100,
        IDT_DEVICE_L100,
        IDT_DEVICE_MiniSmartII,
        IDT_DEVICE_NEO2,
        IDT_DEVICE_SecureMag,
        IDT_DEVICE_SpectrumPro,
        IDT_DEVICE_Vendi,
        IDT_DEVICE_VendIII,
        IDT_DEVICE_VP8800,
        IDT_DEVICE_VP3300,
        IDT_DEVICE_L80
    }

    public enum DEVICE_INTERFACE_Types { IDT_NONE, SDK_EZUSB, SDK_UART, SDK_HID, SDK_UART_ANDROID, SDK_IP }

    public enum DEVICE_PROTOCOL_Types { IDTECH_DEFAULT, IDTECH_NEO }

    public enum DeviceState
    {
        CONNECTED, DISCONNECTED, CONNECTING, SELECTED, EVENT_TRANSACTION_DATA, EMV_CALLBACK,
        SOCKET_CONNECTED, SOCKET_FAILED, VC_COMPLETE
    }

    public enum RETURN_CODE : ushort
    {
        DO_SUCCESS = 0x0000,
        DO_SUCCESS_WARNING = 0x0001,
        DO_FAIL = 0x0002,
        VERIFY_SUCCESS = 0x0003,
        WRITE_SUCCESS = 0x0004,
        WRITE_SUCCESS_WARNING = 0x0005,
        WRITE_FAILED_NAK = 0x0006,
        NO_DEVICE = 0x0010,
        INVALID_PARAMETER = 0x0011,
        INVALID_JSON = 0x0012,
        HOST_UNREACHABLE = 0x0020,
        TRANSACTION_DECLINED = 0x0021,
        STORED_TRANSACTION_NOT_FOUND = 0x0030,
        WRONG_PASSWORD = 0x0031
    }

    public enum VC_OPERATION_TYPE { WRITE }

    public enum EVENT_TRANSACTION_DATA_Types { FINISHED, MSR_DATA, PIN }

    public enum CAPTURE_ENCRYPT_TYPE { NOENCRYPTION, TRANSARMOR_PKI, TRANSARMOR_TDES, VOLTAGE, VISA_FPE, VERIFONE_FPE, DESJARDIN }

    public enum KEY_VARIANT_TYPE { DATA_VARIANT, PIN }

    public enum EMV_RESULT_CODE
    {
        EMV_RESULT_CODE_APPROVED, EMV_RESULT_CODE_APPROVED_OFFLINE, EMV_RESULT_CODE_DECLINED_OFFLINE,
        EMV_RESULT_CODE_DECLINED, EMV_RESULT_CODE_GO_ONLINE, EMV_RESULT_CODE_CALL_YOUR_BANK,
        EMV_RESULT_CODE_NOT_ACCEPTED, EMV_RESULT_CODE_FALLBACK_TO_MSR, EMV_RESULT_CODE_TIMEOUT,
        EMV_RESULT_CODE_AUTHENTICATE_TRANSACTION, EMV_RESULT_CODE_SWIPE_NON_ICC, EMV_RESULT_CODE_CTLS_TWO_CARDS,
        EMV_RESULT_CODE_CTLS_TERMINATE, EMV_RESULT_CODE_CTLS_TERMINATE_TRY_ANOTHER, EMV_RESULT_CODE_GO_ONLINE_CTLS,
        EMV_RESULT_CODE_FAILED, EMV_RESULT_CODE_MSR_SWIPE_CAPTURED, EMV_RESULT_CODE_REQUEST_ONLINE_PIN,
        EMV_RESULT_CODE_REQUEST_SIGNATURE, EMV_RESULT_CODE_ADVISE_REQUIRED, EMV_RESULT_CODE_REVERSAL_REQUIRED,
        EMV_RESULT_CODE_ADVISE_REVERSAL_REQUIRED, EMV_RESULT_CODE_NO_ADVISE_REVERSAL_REQUIRED
    }

    public enum CTLS_APPLICATION
    {
        NONE, CTLS_APPLICATION_AMEX, CTLS_APPLICATION_DISCOVER, CTLS_APPLICATION_MASTERCARD, CTLS_APPLICATION_VISA,
        CTLS_APPLICATION_SPEEDPASS, CTLS_APPLICATION_GIFT_CARD, CTLS_APPLICATION_DINERS_CLUB, CTLS_APPLICATION_EN_ROUTE,
        CTLS_APPLICATION_JCB, CTLS_APPLICATION_VIVO_DIAGNOSTIC, CTLS_APPLICATION_HID, CTLS_APPLICATION_MSR_SWIPE,
        CTLS_APPLICATION_RESERVED, CTLS_APPLICATION_DES_FIRE_TRACK_DATA, CTLS_APPLICATION_DES_FIRE_RAW_DATA,
        CTLS_APPLICATION_RBS, CTLS_APPLICATION_VIVO_COMM
    }

    public enum EMV_CALLBACK_TYPE { CLCD }

    public enum EMV_LCD_DISPLAY_MODE { NO_DISPLAY, TEXT, TEXT_AMOUNT, TEXT_AMOUNT_NUMERIC_INPUT, CALLBACK }

    /// <summary>
    /// Per-device settings; the stand-in keeps none.
    /// </summary>
    public class Config
    {
    }

    /// <summary>
    /// An LCD prompt of a reader: message ids in lcd_messages, each behind a mode byte with the
    /// high bit set.
    /// </summary>
    public class EMV_Callback
    {
        public EMV_CALLBACK_TYPE callbackType;
        public EMV_LCD_DISPLAY_MODE lcd_displayMode;
        public byte[] language;
        public byte[] lcd_messages;
    }

    /// <summary>
    /// Card data of one read.
    /// </summary>
    public class IDTTransactionData
    {
        public EVENT_TRANSACTION_DATA_Types Event;
        public string Base64, fastEMV, pin_KSN, pin_pinblock, pin_KeyEntry, device_RSN;
        public byte[] msr_rawData, msr_encTrack1, msr_hashTrack1, msr_encTrack2, msr_hashTrack2, msr_encTrack3, msr_hashTrack3;
        public string msr_track1, msr_track2, msr_track3;
        public int msr_track1Length, msr_track2Length, msr_track3Length;
        public byte[] msr_KSN, msr_extendedField, msr_sessionID, mac, macKSN;
        public byte[] captured_KSN, captured_InitialVector, captured_PAN, captured_Expiry, captured_CSC, captured_MACValue, captured_MACKSN;
        public string captured_firstPANDigits, captured_lastPANDigits;
        public byte[] emv_clearingRecord, emv_unencryptedTags, emv_encryptedTags, emv_maskedTags;
        public bool emv_hasAdvise, emv_hasReversal;
        public int iccPresent, isCTLS;
        public CAPTURE_ENCRYPT_TYPE captureEncryptType;
        public KEY_VARIANT_TYPE msr_keyVariantType;
        public EMV_RESULT_CODE emv_resultCode;
        public int emv_transaction_Error_Code, emv_RF_State, emv_ESC, emv_appErrorFn, emv_appErrorState;
        public CTLS_APPLICATION ctlsApplication;
    }

    /// <summary>
    /// Receives every reader event.
    /// </summary>
    public delegate void CallBackIP(IDT_DEVICE_Types type, DeviceState state, byte[] data, IDTTransactionData cardData, EMV_Callback emvCallback, RETURN_CODE transactionResultCode, string ident);
}
