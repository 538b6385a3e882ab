using System;

namespace DordeVia.Model
{
    public static class ZSDKErrorCodeHelpers
    {
        public static Boolean IsIDGErrorCode(ZSDKErrorCode errCode)
        {
            // IDG codes occupy 0x10000..0x1FFFF; the value minus 0x10000 is the IDG status.
            return (UInt64)errCode >= 0x00000000_00010000 && (UInt64)errCode <= 0x00000000_0001FFFF;
        }

        public static IDGStatusCode ConvertZSDKErrorCodeToIDGErrorCode(ZSDKErrorCode errCode)
        {
            if (!IsIDGErrorCode(errCode))
            {
                throw new InvalidCastException();
            }
            // The cast to Byte keeps only the low 8 bits, so 0x10105 maps to status 0x05.
            return (IDGStatusCode)(Byte)(((UInt64)errCode) - 0x00000000_00010000);
        }

        public static Boolean IsWindowsErrorCode(ZSDKErrorCode errCode)
        {            
            // Windows codes are an unsigned 32-bit value offset by 2^32, for example 0x1_00000005
            // maps to 5.
            return (UInt64)errCode >= 0x00000001_00000000 && (UInt64)errCode <= 0x00000001_FFFFFFFF;
        }

        public static UInt32 ConvertZSDKErrorCodeToUInt32(ZSDKErrorCode errCode)
        {
            if (!IsWindowsErrorCode(errCode))
            {
                throw new InvalidCastException();
            }
            return (UInt32)(((UInt64)errCode) - 0x00000001_00000000);
        }
    }
}
