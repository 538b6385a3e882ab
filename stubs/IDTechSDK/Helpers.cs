// Stand-in for the IDTechSDK reader library (not the real SDK): hex and TLV helpers, code names
// and the display messages of the prompts in use.
using System;
using System.Collections.Generic;
using System.Text;

namespace IDTechSDK
{
    public static class Common
    {
        /// <summary>
        /// Upper-case hex, two digits a byte, e.g. {0x9F, 0x02} gives "9F02".
        /// </summary>
        public static string getHexStringFromBytes(byte[] data)
        {
            if (data == null) return "";
            var hex = new StringBuilder(data.Length * 2);
            foreach (byte b in data) hex.Append(b.ToString("X2"));
            return hex.ToString();
        }

        /// <summary>
        /// Parses BER-TLV into tag and value hex, in order; the values of constructed tags are
        /// parsed too. A truncated entry ends the parse.
        /// </summary>
        public static Dictionary<string, string> processTLVUnencrypted(byte[] tlv, bool stripPadding)
        {
            var result = new Dictionary<string, string>();
            Parse(tlv ?? new byte[0], 0, tlv?.Length ?? 0, result);
            return result;
        }

        private static void Parse(byte[] tlv, int i, int end, Dictionary<string, string> result)
        {
            while (i < end)
            {
                int tagStart = i++;
                if ((tlv[tagStart] & 0x1F) == 0x1F)
                {
                    while (i < end && (tlv[i++] & 0x80) == 0x80) { }
                }
                var tag = new byte[i - tagStart];
                Array.Copy(tlv, tagStart, tag, 0, tag.Length);
                if (i >= end) return;
                int length = tlv[i++];
                if (length > 0x80)
                {
                    int count = length & 0x7F;
                    length = 0;
                    for (int n = 0; n < count; n++)
                    {
                        if (i >= end) return;
                        length = (length << 8) | tlv[i++];
                    }
                }
                if (length < 0 || i + length > end) return;
                var value = new byte[length];
                Array.Copy(tlv, i, value, 0, length);
                result[getHexStringFromBytes(tag)] = getHexStringFromBytes(value);
                if ((tag[0] & 0x20) == 0x20) Parse(tlv, i, i + length, result);
                i += length;
            }
        }
    }

    /// <summary>
    /// Names of codes, for the log.
    /// </summary>
    public static class errorCode
    {
        public static string getErrorString(RETURN_CODE code) => code.ToString();
        public static string getErrorString(EMV_RESULT_CODE code) => code.ToString();
        public static string getTransError(int code) => "Transaction error 0x" + code.ToString("X2");
        public static string getRFState(int code) => "RF state 0x" + code.ToString("X2");
        public static string getExtendedStatusCode(int code) => "Extended status 0x" + code.ToString("X2");
        public static string getEMVAppErrorFn(int code) => "EMV application function 0x" + code.ToString("X2");
        public static string getEMVAppErrorState(int code) => "EMV application state 0x" + code.ToString("X2");
    }

    public static class DisplayMessages
    {
        public enum DISPLAY_MESSAGE_LANGUAGE { ENGLISH, FRENCH, ENGLISH_FRENCH, SPANISH, PORTUGUESE, CHINESE, KANJI }

        public enum DISPLAY_MESSAGE_IDENTIFIER
        {
            APPROVED = 3,
            DECLINED = 7,
            PRESENT_CARD = 16,
            SWIPE_CARD = 17,
            PROCESSING = 22,
            USE_MAGSTRIPE = 35
        }

        private static readonly Dictionary<DISPLAY_MESSAGE_IDENTIFIER, string[]> English = new Dictionary<DISPLAY_MESSAGE_IDENTIFIER, string[]>
        {
            { DISPLAY_MESSAGE_IDENTIFIER.APPROVED, new[] { "APPROVED", "" } },
            { DISPLAY_MESSAGE_IDENTIFIER.DECLINED, new[] { "DECLINED", "" } },
            { DISPLAY_MESSAGE_IDENTIFIER.PRESENT_CARD, new[] { "INSERT, SWIPE OR TAP CARD", "CANCEL" } },
            { DISPLAY_MESSAGE_IDENTIFIER.SWIPE_CARD, new[] { "PLEASE SWIPE CARD", "CANCEL" } },
            { DISPLAY_MESSAGE_IDENTIFIER.PROCESSING, new[] { "PROCESSING...", "" } },
            { DISPLAY_MESSAGE_IDENTIFIER.USE_MAGSTRIPE, new[] { "CHIP ERROR, PLEASE SWIPE CARD", "OK" } },
        };

        /// <summary>
        /// The text and button of a message; every language gets the English text. An unknown id
        /// leaves both unchanged.
        /// </summary>
        public static void retrieveMessage(DISPLAY_MESSAGE_LANGUAGE language, DISPLAY_MESSAGE_IDENTIFIER id, ref string message, ref string button)
        {
            if (English.TryGetValue(id, out var text))
            {
                message = text[0];
                button = text[1];
            }
        }
    }
}
