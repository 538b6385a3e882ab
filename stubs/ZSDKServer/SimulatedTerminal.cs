// Stand-in for a payment terminal behind the ZSDK server (not a real device): it keeps its
// settings while the server runs and reads a fixed test card.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZSDKServer
{
    public class SimulatedTerminal
    {
        public SimulatedTerminal(string id, int index)
        {
            Id = id;
            Index = index;
            SerialNumber = $"SN{index:D8}";
            Pan = $"47617390010100{index:D2}";
        }

        public string Id;
        public int Index;
        public string SerialNumber;
        public string FirmwareVersion => $"NEO v2.0.{Index}";
        public string RT1050FirmwareVersion => $"RT1050 v1.1.{Index}";
        public string ModuleVersions => $"K81 v1.0.{Index}; NFC v3.2.{Index}";
        public string BootLoaderVersion => $"BL v1.{Index}";
        public string HardwareInformation => $"HW Rev {(char)('A' + Index - 1)}, {Id}";
        public string MacAddress => $"00:1C:7A:00:00:{Index:X2}";
        public int SelfCheckHours = 3;
        public int SelfCheckMinutes = 30;
        public bool AutoAuthenticate;
        public bool AutoComplete;
        public bool AllowFallback;
        /// <summary>
        /// PAN of the test card this terminal reads.
        /// </summary>
        public string Pan;
        public byte[] LastCardData = new byte[0];
        /// <summary>
        /// PAE configuration, as PAESetConfiguration last set it.
        /// </summary>
        public JObject PaeConfig = new JObject
        {
            ["EMV_Disabled"] = false, ["NFC_Disabled"] = false, ["SF_Disabled"] = true, ["MSR_Disabled"] = false,
            ["SF_MaxAmt"] = 10000, ["SF_MaxTime"] = 86400, ["CardCaptureTimeout"] = 30, ["ITSCO_Req_Timeout"] = 15,
            ["Payment_Req_Timeout"] = 30, ["Checkin_Delay"] = 3600, ["ADFLogging"] = false, ["NotAccepted_Enabled"] = false,
            ["DisplaySystemScreen_Disabled"] = false, ["POS_ActiveAck"] = 0, ["POS_ActiveAck_Repeat"] = 0,
            ["FullEMVMode_Enabled"] = false, ["EMV_FallbackAllowed"] = true,
        };
        public JObject LastPaeTransaction;
        public List<JObject> OfflineTransactions = new List<JObject>();

        /// <summary>
        /// Six BCD bytes yyMMddHHmmss, each given as its decimal value in text.
        /// </summary>
        public static JArray BcdTime(DateTime time)
        {
            return new JArray(Bcd(time.ToString("yyMMddHHmmss")).Select(b => b.ToString()));
        }

        private static byte[] Bcd(string digits)
        {
            return Enumerable.Range(0, digits.Length / 2).Select(i => Convert.ToByte(digits.Substring(2 * i, 2), 16)).ToArray();
        }

        private static byte[] Tlv(string tag, byte[] value)
        {
            return Convert.FromHexString(tag).Concat(new[] { (byte)value.Length }).Concat(value).ToArray();
        }

        private JObject CardData(byte[] cardData, int attribute)
        {
            LastCardData = cardData;
            return new JObject { ["RespType"] = 0, ["Attribute"] = attribute, ["CardData"] = new JArray(cardData.Select(b => (int)b)) };
        }

        /// <summary>
        /// A chip read: the test card's TLV tags with the request's amounts and type. Attribute is
        /// 1 when the request forces the transaction online.
        /// </summary>
        public JObject Transaction(JToken request)
        {
            string Amount(string name) => ((long)Math.Round((double)request[name] * 100)).ToString("D12");
            var tlv = Tlv("9F02", Bcd(Amount("Amount")))
                .Concat(Tlv("9F03", Bcd(Amount("AmountOther"))))
                .Concat(Tlv("9C", new[] { (byte)request["TransactionType"] }))
                .Concat(Tlv("5A", Bcd(Pan)))
                .Concat(Tlv("5F24", Bcd(DateTime.UtcNow.AddYears(3).ToString("yy") + "1231")));
            return CardData(tlv.ToArray(), (bool)request["ForceOnline"] ? 1 : 0);
        }

        /// <summary>
        /// A swipe: track 2 of the test card, in ASCII.
        /// </summary>
        public JObject Swipe()
        {
            return CardData(Encoding.ASCII.GetBytes($";{Pan}={DateTime.UtcNow.AddYears(3):yy}12101{SerialNumber.Substring(2)}?"), 0);
        }

        public JObject Authenticate()
        {
            return CardData(LastCardData, 0);
        }

        /// <summary>
        /// The card data of the transaction with the authorisation response code (tag 8A) added;
        /// Attribute is 1 when the transaction went online.
        /// </summary>
        public JObject Complete(bool wentOnline, byte[] authCode)
        {
            return CardData(LastCardData.Concat(Tlv("8A", authCode)).ToArray(), wentOnline ? 1 : 0);
        }

        /// <summary>
        /// The TLVs of the last chip transaction whose tags are in the list, in hex.
        /// </summary>
        public string TransactionResult(byte[] tags)
        {
            var wanted = new HashSet<string>(Tags(tags));
            var result = new StringBuilder();
            int i = 0;
            while (i < LastCardData.Length)
            {
                int start = i;
                string tag = ReadTag(LastCardData, ref i);
                if (i >= LastCardData.Length) break;
                int length = LastCardData[i++];
                i += length;
                if (i > LastCardData.Length) break;
                if (wanted.Contains(tag)) result.Append(Convert.ToHexString(LastCardData, start, i - start));
            }
            return result.ToString();
        }

        private static IEnumerable<string> Tags(byte[] tags)
        {
            int i = 0;
            while (i < tags.Length) yield return ReadTag(tags, ref i);
        }

        private static string ReadTag(byte[] data, ref int i)
        {
            int start = i++;
            if ((data[start] & 0x1F) == 0x1F)
            {
                while (i < data.Length && (data[i++] & 0x80) == 0x80) { }
            }
            return Convert.ToHexString(data, start, i - start);
        }

        /// <summary>
        /// A raw command is answered with one frame of status 0 that echoes the command, sub
        /// command and data.
        /// </summary>
        public static JObject MiscCommand(int cmd, int subCmd, int[] data)
        {
            var frame = new JObject { ["StatusCode"] = 0, ["Data"] = new JArray(new[] { cmd, subCmd }.Concat(data)) };
            return new JObject { ["ResponseFrames"] = new JArray(frame) };
        }
    }
}
