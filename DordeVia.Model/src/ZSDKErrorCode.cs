namespace DordeVia.Model
{
    /// <summary>
    /// Error code of the ZSDK server. Codes 0x10000 to 0x1FFFF carry an IDG status in their low
    /// byte, codes 0x1_00000000 to 0x1_FFFFFFFF a Windows error code; see <see cref="ZSDKErrorCodeHelpers"/>.
    /// </summary>
    public enum ZSDKErrorCode : ulong
    {
    }
}
