// Stand-in for the IDTechSDK Worldpay support and the Worldpay gateway behind it (not the real
// SDK or gateway): a simulated reader reads a test card and a stand-in gateway decides from the
// request's own fields. Nothing is sent to any address. Stored transactions are kept while the
// program runs. The gateway is up unless the environment variable IDTECHSDK_WORLDPAY_HOST is
// "down".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace IDTechSDK
{
    public class WorldPay
    {
        public enum TRANSACTION_TYPE { SALE, PRE_AUTH, COMPLETION, VOID, RETURN, CREDIT, QUICKCHIP_START, QUICKCHIP_FINISH, REVERSAL_FULL, REVERSAL_PARTIAL }

        public enum ENTRY_METHOD { MAG, EMV, CTLS }

        public enum CVM_TYPE { NONE, SIGNATURE }

        /// <summary>
        /// Receives the outcome of a transaction.
        /// </summary>
        public delegate void Callback(IDT_DEVICE_Types sender, string xmlResponse, RETURN_CODE resultCode, EMV_RESULT_CODE emvCode, string ident, IDTTransactionData cardData, ReceiptData receipt);

        /// <summary>
        /// A transaction request. interfaceOverride, when not 0, is a mask of the interfaces the
        /// reader may use: 1 swipe, 2 contact, 4 contactless.
        /// </summary>
        public class WorldPayData
        {
            public bool storeTransaction, declinePartial, storeOnHostNetworkError, isTest, msrOnly, duplicateCheck, duplicateOverride, enableCTLS, isSimulated;
            public string storagePassword, storageMemo, transactionID, deviceID, accountID, license, accountToken, acceptorID;
            public string amount, referenceNumber, terminalID, ticketNumber, authAmount, additionalTags;
            public TRANSACTION_TYPE transactionType;
            public int timeout, interfaceOverride;
        }

        public class ReceiptData
        {
            public DateTime dateTime;
            public TRANSACTION_TYPE saleType;
            public ENTRY_METHOD entryMethod;
            public CVM_TYPE cvm;
            public bool isApproved;
            public string amount, approvedAmount, result, card, account, transType, iad, aid, authCode, transID, cert, authReversal, tokenSubstitute, name;
        }

        private class StoredTransaction
        {
            public WorldPayData Request;
            public IDTTransactionData Card;
            public ENTRY_METHOD Entry;
            public DateTime Stored;
        }

        private const string Pan = "4111111111111111";
        private static readonly Dictionary<Guid, StoredTransaction> Store = new Dictionary<Guid, StoredTransaction>();
        private static int _lastTransactionId = 100000;

        /// <summary>
        /// Skips the reachability check before sending; the stand-in gateway answers the same.
        /// </summary>
        public static bool bypassNetworkChecking;

        /// <summary>
        /// Adds the request to the XML reply.
        /// </summary>
        public bool returnRequest;

        public bool hostReachable(bool useProxy)
        {
            return Environment.GetEnvironmentVariable("IDTECHSDK_WORLDPAY_HOST") != "down";
        }

        /// <summary>
        /// Starts the transaction on the request's reader; the outcome comes to the callback.
        /// </summary>
        public RETURN_CODE executeTransaction(WorldPayData request, Callback callback, bool useProxy, string proxy)
        {
            var comm = Profile.getComm(request.deviceID ?? "");
            if (comm == null) return RETURN_CODE.NO_DEVICE;
            new Thread(() => ReadAndSend(comm, request, callback)) { IsBackground = true }.Start();
            return RETURN_CODE.DO_SUCCESS;
        }

        public string getSAFListing()
        {
            lock (Store)
            {
                return string.Join("\r\n", Store.Select(s => s.Key + "  " + s.Value.Stored.ToString("yyyy-MM-dd HH:mm:ss") + "  " + s.Value.Request.transactionType
                    + "  " + s.Value.Request.amount + "  " + s.Value.Request.deviceID + "  " + s.Value.Request.storageMemo));
            }
        }

        /// <summary>
        /// Sends a stored transaction to the gateway, or deletes it. A malformed GUID throws.
        /// </summary>
        public RETURN_CODE forwardTransaction(Callback callback, string guid, string password, string ident, bool delete, bool useProxy)
        {
            var id = Guid.Parse(guid);
            StoredTransaction stored;
            lock (Store)
            {
                if (!Store.TryGetValue(id, out stored)) return RETURN_CODE.STORED_TRANSACTION_NOT_FOUND;
                if ((stored.Request.storagePassword ?? "") != (password ?? "")) return RETURN_CODE.WRONG_PASSWORD;
                if (!delete && !hostReachable(useProxy)) return RETURN_CODE.HOST_UNREACHABLE;
                Store.Remove(id);
            }
            if (!delete)
            {
                var comm = Profile.getComm(ident ?? "") ?? new IDTechComm { ident = ident };
                new Thread(() => Send(comm, stored.Request, stored.Card, stored.Entry, callback)) { IsBackground = true }.Start();
            }
            return RETURN_CODE.DO_SUCCESS;
        }

        private void ReadAndSend(IDTechComm comm, WorldPayData request, Callback callback)
        {
            int allowed = request.interfaceOverride != 0 ? request.interfaceOverride : request.msrOnly ? 1 : request.enableCTLS ? 7 : 3;
            var entry = (allowed & 4) != 0 ? ENTRY_METHOD.CTLS : (allowed & 2) != 0 ? ENTRY_METHOD.EMV : ENTRY_METHOD.MAG;
            var prompt = entry == ENTRY_METHOD.MAG ? DisplayMessages.DISPLAY_MESSAGE_IDENTIFIER.SWIPE_CARD : DisplayMessages.DISPLAY_MESSAGE_IDENTIFIER.PRESENT_CARD;
            IDT_Device.Raise(comm, DeviceState.EMV_CALLBACK, emvCallback: new EMV_Callback
            {
                callbackType = EMV_CALLBACK_TYPE.CLCD,
                lcd_displayMode = EMV_LCD_DISPLAY_MODE.TEXT,
                language = Encoding.ASCII.GetBytes("EN"),
                lcd_messages = new byte[] { 0x80, (byte)prompt }
            });
            var card = ReadCard(comm, request, entry);
            IDT_Device.Raise(comm, DeviceState.EVENT_TRANSACTION_DATA, cardData: card);
            if (request.storeTransaction || (!hostReachable(false) && request.storeOnHostNetworkError))
            {
                var id = Guid.NewGuid();
                lock (Store) Store[id] = new StoredTransaction { Request = request, Card = card, Entry = entry, Stored = DateTime.Now };
                var xml = new XElement("StoredTransaction", new XElement("GUID", id), new XElement("Amount", request.amount), new XElement("Memo", request.storageMemo));
                callback(comm.type, xml.ToString(), RETURN_CODE.DO_SUCCESS, card.emv_resultCode, comm.ident, card, null);
                return;
            }
            if (!hostReachable(false))
            {
                // The host never answered, so there is no XML reply.
                callback(comm.type, null, RETURN_CODE.HOST_UNREACHABLE, card.emv_resultCode, comm.ident, card, null);
                return;
            }
            Send(comm, request, card, entry, callback);
        }

        /// <summary>
        /// The simulated test card, read the given way.
        /// </summary>
        private static IDTTransactionData ReadCard(IDTechComm comm, WorldPayData request, ENTRY_METHOD entry)
        {
            string expiry = DateTime.Now.AddYears(3).ToString("yyMM");
            var card = new IDTTransactionData { device_RSN = "RSN-" + comm.ident, captureEncryptType = CAPTURE_ENCRYPT_TYPE.NOENCRYPTION };
            if (entry == ENTRY_METHOD.MAG)
            {
                card.Event = EVENT_TRANSACTION_DATA_Types.MSR_DATA;
                card.msr_track1 = "%B" + Pan + "^TEST/CARD^" + expiry + "101?";
                card.msr_track2 = ";" + Pan + "=" + expiry + "101?";
                card.msr_track1Length = card.msr_track1.Length;
                card.msr_track2Length = card.msr_track2.Length;
                card.msr_rawData = Encoding.ASCII.GetBytes(card.msr_track1 + card.msr_track2);
                card.iccPresent = 2;
                card.isCTLS = 2;
                return card;
            }
            decimal.TryParse(request.amount, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal amount);
            var tags = new StringBuilder();
            void Tag(string tag, string hex) => tags.Append(tag).Append((hex.Length / 2).ToString("X2")).Append(hex);
            Tag("9F02", ((long)(amount * 100)).ToString("D12"));
            Tag("5F2A", "0840");
            Tag("9C", request.transactionType == TRANSACTION_TYPE.RETURN ? "20" : "00");
            Tag("5A", Pan);
            Tag("5F24", expiry + "31");
            Tag("4F", "A0000000031010");
            Tag("9F10", "06010A03A00000");
            Tag("9F26", Digits(request.amount + request.transactionID + comm.ident, 16));
            card.Event = EVENT_TRANSACTION_DATA_Types.FINISHED;
            card.emv_unencryptedTags = Enumerable.Range(0, tags.Length / 2).Select(i => Convert.ToByte(tags.ToString(2 * i, 2), 16)).ToArray();
            card.emv_resultCode = EMV_RESULT_CODE.EMV_RESULT_CODE_GO_ONLINE;
            card.iccPresent = entry == ENTRY_METHOD.EMV ? 1 : 2;
            card.isCTLS = entry == ENTRY_METHOD.CTLS ? 1 : 2;
            card.ctlsApplication = entry == ENTRY_METHOD.CTLS ? CTLS_APPLICATION.CTLS_APPLICATION_VISA : CTLS_APPLICATION.NONE;
            return card;
        }

        /// <summary>
        /// A digit string of the given length computed from the text.
        /// </summary>
        private static string Digits(string text, int length)
        {
            ulong hash = 14695981039346656037;
            foreach (char c in text ?? "") hash = (hash ^ c) * 1099511628211;
            return (hash % 10000000000000000UL).ToString("D16").Substring(16 - length);
        }

        /// <summary>
        /// The stand-in gateway approves amounts up to 1000.00; above that it approves 1000.00 as
        /// a partial approval, or declines where partials are declined. Amounts that do not parse,
        /// or are not above zero, are declined.
        /// </summary>
        private void Send(IDTechComm comm, WorldPayData request, IDTTransactionData card, ENTRY_METHOD entry, Callback callback)
        {
            bool valid = decimal.TryParse(request.amount, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal amount) && amount > 0;
            decimal approved = !valid ? 0 : amount <= 1000 ? amount : request.declinePartial ? 0 : 1000;
            string result = !valid ? "Declined: invalid amount" : amount <= 1000 ? "Approved" : approved > 0 ? "Partial Approval" : "Partial Approval Declined";
            var receipt = new ReceiptData
            {
                dateTime = DateTime.Now,
                saleType = request.transactionType,
                entryMethod = entry,
                cvm = approved > 50 ? CVM_TYPE.SIGNATURE : CVM_TYPE.NONE,
                isApproved = approved > 0,
                amount = valid ? amount.ToString("0.00", CultureInfo.InvariantCulture) : request.amount,
                approvedAmount = approved.ToString("0.00", CultureInfo.InvariantCulture),
                result = result,
                card = "VISA",
                account = new string('*', Pan.Length - 4) + Pan.Substring(Pan.Length - 4),
                transType = "Credit " + request.transactionType,
                authCode = approved > 0 ? Digits(Pan + request.amount + request.transactionID, 6) : "",
                transID = Interlocked.Increment(ref _lastTransactionId).ToString(),
                name = "TEST/CARD",
            };
            if (entry != ENTRY_METHOD.MAG)
            {
                var tags = Common.processTLVUnencrypted(card.emv_unencryptedTags, false);
                receipt.aid = tags["4F"];
                receipt.iad = tags["9F10"];
                receipt.cert = tags["9F26"];
                card.emv_resultCode = receipt.isApproved ? EMV_RESULT_CODE.EMV_RESULT_CODE_APPROVED : EMV_RESULT_CODE.EMV_RESULT_CODE_DECLINED;
            }
            if (request.transactionType == TRANSACTION_TYPE.REVERSAL_FULL || request.transactionType == TRANSACTION_TYPE.REVERSAL_PARTIAL)
            {
                receipt.authReversal = receipt.approvedAmount;
            }
            var xml = new XElement("WorldpayResponse",
                new XElement("Result", result),
                new XElement("Approved", receipt.isApproved),
                new XElement("TransactionType", request.transactionType),
                new XElement("Amount", receipt.amount),
                new XElement("ApprovedAmount", receipt.approvedAmount),
                new XElement("AuthCode", receipt.authCode),
                new XElement("TransactionID", receipt.transID),
                new XElement("ClientTransactionID", request.transactionID),
                new XElement("ReferenceNumber", request.referenceNumber),
                new XElement("TicketNumber", request.ticketNumber),
                new XElement("TerminalID", request.terminalID),
                new XElement("AcceptorID", request.acceptorID),
                new XElement("AccountID", request.accountID),
                new XElement("Card", receipt.card + " " + receipt.account),
                new XElement("EntryMethod", entry),
                new XElement("Test", request.isTest),
                new XElement("DateTime", receipt.dateTime.ToString("yyyy-MM-ddTHH:mm:ss")));
            if (returnRequest)
            {
                xml.Add(new XElement("Request", typeof(WorldPayData).GetFields().Where(f => f.Name != "storagePassword").Select(f => new XElement(f.Name, f.GetValue(request)))));
            }
            callback(comm.type, xml.ToString(), receipt.isApproved ? RETURN_CODE.DO_SUCCESS : RETURN_CODE.TRANSACTION_DECLINED, card.emv_resultCode, comm.ident, card, receipt);
        }
    }
}
